using UnityEngine;

/// <summary>
/// On the menu's main camera: the menu's buttons send "Click", which plays the click clip.
/// </summary>
public class click_sound : MonoBehaviour
{
	public AudioClip click;

	void Click()
	{
		GetComponent<AudioSource>().PlayOneShot(click);
	}
}
