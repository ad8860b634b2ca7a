/*
 * Publishes store links as static strings. Based on the platform chosen in the inspector, Awake
 * and Start each copy either the Android or the Amazon app and more-games links into rate_us_link
 * and more_games_link. Other scripts can then read them with no reference to this component.
 */
using UnityEngine;

public class links : MonoBehaviour {

    public enum game_for { android, amazon };

    public game_for plate_form;

    string android_app_link = "https://play.google.com/store/apps/details?id=com.example.skyduel";
    string android_more_games = "https://play.google.com/store/apps/developer?id=Example+Studio";
    string amazon_app_link = "amzn://apps/android?p=com.example.skyduel";
    string amazon_more_games = "amzn://apps/android?p=com.example.skyduel&showAll=1";
    

    /// <summary>
    /// These stay empty until an Awake runs. Being static, they hold whatever the last instance to
    /// run wrote.
    /// </summary>
    public static string rate_us_link = string.Empty;
    public static string more_games_link = string.Empty;

	void Awake () 
    {
        if (plate_form == game_for.android)
        {
            rate_us_link = android_app_link;
            more_games_link = android_more_games;
        }
        else
        {
            rate_us_link = amazon_app_link;
            more_games_link = amazon_more_games;
        }
	}

    void Start()
    {
        // Repeating Awake's choice picks up a platform changed between Awake and Start.
        if (plate_form == game_for.android)
        {
            rate_us_link = android_app_link;
            more_games_link = android_more_games;
        }
        else
        {
            rate_us_link = amazon_app_link;
            more_games_link = amazon_more_games;
        }
    }
}
