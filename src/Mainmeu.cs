/*
 * Runs the main menu with immediate-mode GUI: a title screen with play, share, more-games and rate
 * buttons, then a level grid that starts the chosen level. Saved PlayerPrefs set the music and
 * sound button looks and how many levels are unlocked. A chosen level is stored in
 * GameManager.level_no before the level scene loads asynchronously behind a loading screen.
 */
using UnityEngine;

using System.Collections;

public class Mainmeu : MonoBehaviour {

public int max_levels;

public GUISkin skin;

	
public GUISkin my_skin;	

public Texture2D Logo;
private bool is_level_selection= false;
private bool is_loading = false;

public Texture2D main_bg;
public GUIStyle play_btn;
public Rect play_btnR;
public GUIStyle games_btn;
public Rect games_btnR;
public GUIStyle share_btn;
public Rect share_btnR;
public GUIStyle rate_us;
public Rect rate_usR;


public GUIStyle music_btn;
public Rect music_btnR;
public GUIStyle sound_btn;
public Rect sound_btnR;
public Texture2D level_selection_bg;
public GUIStyle level_selection_btn;
public GUIStyle level_selection_locked_btn;
public Rect[] level_selection_btnR;
public GUIStyle back_btn;
public Rect back_btnR;
public Texture2D loading_bg;
public Texture2D title;
public Rect titleR;

private readonly float native_width = 1280f;
private readonly float native_height = 800f;

private bool isMusicMute;
private bool isSoundMute;

public Rect main_bgR = new Rect(0,0,1280,160);

	void Awake(){
	
		// A stored "yes" marks music as muted, and the button's normal look is copied from its
		// active or focused state to match.
		if(PlayerPrefs.GetString("Music")=="yes"){
		
		isMusicMute = true;
		music_btn.normal = music_btn.active;
		}else{
		isMusicMute = false;
		music_btn.normal= music_btn.focused;
		}
		
		
		if(PlayerPrefs.GetString("Sound") == "yes"){
		
		isSoundMute = true;
		sound_btn.normal = sound_btn.active;
		}else{
		isSoundMute = false;
		sound_btn.normal = sound_btn.focused;
		}
		
		
		if( GameObject.FindGameObjectWithTag("ads_obj")!=null){
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
	}
	
	GameObject ads_obj ;
	Share share_obj ;
	
private  int unlocked_missions;
void Start(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// First launch unlocks level 1 only.
		if(!PlayerPrefs.HasKey("unlocked_mission")){
			PlayerPrefs.SetInt("unlocked_mission",1);
		}
		
		unlocked_missions  = PlayerPrefs.GetInt("unlocked_mission");
	
			if(ads_obj!=null){
			ads_obj.SendMessage("distribute_ads");
			}
			
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			Screen.orientation = ScreenOrientation.LandscapeLeft;



}
	


	
void Update(){
		// Escape only leaves the level grid; on the title screen it does nothing here.
		if(Input.GetKeyUp(KeyCode.Escape)){
			if(is_level_selection){
			is_level_selection = !is_level_selection;
			}
		}
	
}

public void OnGUI(){

	// Once a level is picked, only the loading screen is drawn, in raw screen pixels, until the
	// async load replaces the scene.
	if(is_loading){
	GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),loading_bg);
	GUI.Label(new Rect(Screen.width/2,Screen.height/2,0,0),"Loading...",my_skin.customStyles[4]);
	return;
	}

	float rx = Screen.width / native_width;
	float ry = Screen.height / native_height;
	GUI.matrix = Matrix4x4.TRS(new Vector3(0,0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
	
	if (skin)
		{
			GUI.skin = skin;
			
		}
	
	if (!is_level_selection)
		{
		
		GUI.DrawTexture(main_bgR,main_bg);
		
		GUI.DrawTexture(titleR,title);
		
		if (GUI.Button(play_btnR, "", play_btn))
			{
			is_level_selection = true;
			Camera.main.SendMessage("Click");
			}
		
		if(GUI.Button(share_btnR,"",share_btn)){
		Camera.main.SendMessage("Click");
		Share.CallShare("","","");
		}
		
		if(GUI.Button(games_btnR,"",games_btn)){
			Camera.main.SendMessage("Click");
			Application.OpenURL(links.more_games_link);
		}
		
		
		if(GUI.Button(rate_usR,"",rate_us)){
		Camera.main.SendMessage("Click");
		Application.OpenURL(links.rate_us_link);
		}
		
		
		}
		if (is_level_selection)
		{
		
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),level_selection_bg);
		
		

		
				// Starts at 1, so element 0 of level_selection_btnR is unused and the array needs
				// max_levels entries; with unlocked_missions 3 and max_levels 6, levels 1 to 3 are
				// playable and 4 to 5 are locked.
				for(int i = 1; i<max_levels;i++){
						
							
							
			if(unlocked_missions >= i){
				if(GUI.Button(level_selection_btnR[i],"",level_selection_btn) ){
				Camera.main.SendMessage("Click");
				is_loading = true;
				// The chosen level is stored in the static field so the loaded scene can read it.
				GameManager.level_no = i;
				StartCoroutine(load_level());
				}
				GUI.Label(level_selection_btnR[i],i.ToString (), my_skin.customStyles[3]);
			}else{
				if(GUI.Button(level_selection_btnR[i],"",level_selection_locked_btn)  ){
					Camera.main.SendMessage("Click");
				}
			}
				}
		
		}
		
	}
	
	public void show_ads(){
		if(ads_obj!=null){
			ads_obj.SendMessage("distribute_ads");
		}
	}
	
	/// <summary>
	/// Loads the scene named level without blocking; the menu stays on its loading screen
	/// meanwhile.
	/// </summary>
	IEnumerator load_level(){
		AsyncOperation async = Application.LoadLevelAsync("level");
		yield return async;
			
	}
	

}
