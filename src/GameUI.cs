/*
 * Draws the in-flight HUD, the pause menu and the mission end screen with immediate-mode GUI,
 * picking the screen from Mode: 0 is play, 1 is the end of the mission, 2 is paused and -1 draws
 * nothing. Start finds the GameManager, player, weapon and health components that OnGUI reads each
 * frame. Update samples the player's altitude with a downward raycast and types out the level's
 * mission tip one character at a time. The end screen appears only after end_the_game has waited
 * two seconds, and game_status then chooses between the completed and failed layouts.
 */
using UnityEngine;
using System.Collections;

public class GameUI : MonoBehaviour
{
	private const float WAIT_TIME = 0.01f;
	public GUISkin skin;
	public Texture2D Logo;
	// Mode 1 = win or failed
	public int Mode;
	
	private GameManager game;
	private PlayerController play;
	private WeaponController weapon;
	
	private readonly float native_width = 1280f;
	private readonly float native_height = 800f;
	
	private DamageManager damage_script;
	
	private bool show_game_end_screen;
	private int total_coins;
	private bool flag_once = false;
	
	private int ray_cast_counter = 0;
	private Transform player_transform;
	
	/// <summary>
	/// Player height above whatever the downward ray hits, refreshed by Update and only while Mode
	/// is 0.
	/// </summary>
	[HideInInspector]
	public float altitude;
	[HideInInspector]
	public int time_left ;
	
	private GameObject ads_obj;
	
	
	/// <summary>
	/// True means the mission was won: the end screen shows the completed layout, and the
	/// typewriter in Update stops.
	/// </summary>
	[HideInInspector]
	public bool game_status = false;

	public Texture2D bg;
	public GUISkin my_skin;
	public Texture2D jet_destroyed_tray;
	public Texture2D coins_tray;
	public Texture2D score_tray;
	public Texture2D health_tray;
	public Rect jet_destroyed_trayR;
	public Rect coins_trayR;
	public Rect score_trayR;
	public Rect health_trayR;
	public Rect jet_kill_labelR;
	public Rect health_labelR;
	public Rect ammo_statusR;
	public Rect weapon_iconR;
	public Rect out_of_bound_labelR;
	public Rect coinsR;
	public Rect scoreR;
	public Texture2D pause_bg;
	public Rect pause_bgR;
	public GUIStyle pause_btn;
	public Rect pause_btnR;
	public Rect pause_resume_btnR;
	public Rect pause_home_btnR;
	public GUIStyle resume_btn;
	public Rect resume_btnR;
	public GUIStyle restart_btn;
	public Rect restart_btnR;
	public GUIStyle home_btn;
	public Rect home_btnR;
	public Texture2D mission_completed;
	public Rect mission_completedR;
	public Rect final_coins_earned_R;
	public Rect final_cionsR;
	public Rect final_scoreR;
	public GUIStyle next_btn;
	public Rect next_btnR;
	public Rect final_home_btnR;
	public Rect final_restart_btnR;
	public Texture2D mission_failed;
	public Rect mission_failedR;
	public Rect final_targetR;
	public Rect final_target_killedR;
	private float waitTimer;
	public Rect typeWrighterR;
	private int currentIndex;
	private int counter;
	private string[] mission_tips;
	public Texture2D mission_bg;
	public Texture2D ingame_tray;
	public Rect ingame_trayR;
	/// <summary>
	/// Replaced in Start by the tip for GameManager.level_no; Update copies it into typewriterText
	/// character by character.
	/// </summary>
	private string wholeText = "Eliminate AAA units\nThreat Analysis:\nAnti Aircraft Guns";
	private string typewriterText = "";

	void Awake(){
		Mode = 0;
		game_status = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		game = (GameManager)FindObjectOfType(typeof(GameManager));
		play = (PlayerController)FindObjectOfType(typeof(PlayerController));
		weapon = play.GetComponent<WeaponController>();
	

		GameObject p = GameObject.FindGameObjectWithTag("Player");

		if (p != null)
		{
			damage_script = p.GetComponent<DamageManager>();
		}
		
		
		// Seeds the saved coin total with 0 on first run so the read below and the end screen have
		// a stored value.
		if(!PlayerPrefs.HasKey("total_coins")){
			PlayerPrefs.SetInt("total_coins",0);
		}
		
		total_coins = PlayerPrefs.GetInt("total_coins");
		
		mission_tips = new string[11];
		mission_tips[0]="";
		mission_tips[1]="Enemies are having flak cannon\nTry to hit enemy from far";
		mission_tips[2]="Enemy buildings are well protected\nAvoid Direct Attack\nYour First priority should be enemy Jets";
		mission_tips[3]="Hold your Fire Untill\nEnemy Jet get locked";
		mission_tips[4]="Before hitting ground enemies\nTry to get Air supermacy";
		mission_tips[5]="Area is well protected\nTry to eliminate defence first";
		mission_tips[6]="Take Care of reloading Time\nDo not waste your bullets";
		mission_tips[7]="Eliminate grounded support first";
		mission_tips[8]="Keep Away from enemy strong holdAttack where they are weak";
		mission_tips[9]="You are wasted!\nGo Back! report in HeadQuater";
		mission_tips[10]="This wasn't our time\nGo Back! prepare for next battle.";
		wholeText = mission_tips[GameManager.level_no];
		
		player_transform = GameObject.FindGameObjectWithTag("Player").transform;
		
		if(GameObject.FindGameObjectWithTag("ads_obj")!=null){
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
	}
	
	
	public void Update(){
		// Casts once every sixth frame: the counter climbs from 0 to 5 over five frames, and the
		// sixth frame casts and resets it. Outside Mode 0 the counter keeps climbing without
		// casting.
		if(ray_cast_counter >= 5 && Mode == 0)  {
		ray_cast_counter = 0;
		Vector3 fwd = transform.TransformDirection (Vector3.down);
		RaycastHit hit ;
		if (Physics.Raycast (this.transform.position, fwd, out hit, 1000)) {
		float yaxis_disp = this.transform.position.y - player_transform.position.y;	
		// Reduces to player height minus the hit object's pivot height; e.g. this object at y 120,
		// player at 100 and hit object at 10 give (120 - 10) - 20 = 90.
		altitude = (this.transform.position.y - hit.transform.position.y)-yaxis_disp ;
		}
		}else{
		ray_cast_counter++;
		}
		
		// used for message box
		if(Mode == 1 && !game_status){
		
		if (currentIndex < wholeText.Length)
        {
            

            // The counter alternates between 0 and 1, so a character is added every second frame;
            // a 40-character tip takes about 80 frames.
            if (counter >= 1)
            {
               
                counter = 0;
            }
            else
            {
                counter++;
                typewriterText += wholeText[currentIndex];
                currentIndex++;

            }
        }
		
		
		}
		
	}
	
	
	public void OnGUI ()
	{
		
		// Rects are laid out for 1280x800 and scaled by this matrix; on a 1920x1200 screen rx and
		// ry are both 1.5.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
		
		if (skin)
		{
			GUI.skin = skin;
			
		}
		
		switch (Mode)
		{
			case -1:
			break;
		case 0:
			// Escape or the pause button switches to Mode 2, which freezes time on its next draw.
			if(Input.GetKeyDown(KeyCode.Escape)){
			Mode = 2;
			show_ads();
			}
			
				
				
				
			// If the player is gone the HUD is skipped, and the controller and weapon are looked
			// up again each frame until one exists.
			if(play){
				play.Active = true;
			
			GUI.DrawTexture (ingame_trayR, ingame_tray);
			GUI.Label (jet_kill_labelR, game.Killed.ToString ()+"/"+(game.total_jet_should_destroyed).ToString (), my_skin.customStyles [1]);
			GUI.Label (health_labelR, damage_script.HP.ToString () + "%", my_skin.customStyles [1]);
			GUI.Label (scoreR, game.Score.ToString (), my_skin.customStyles [1]);
			GUI.Label (coinsR, game.coins.ToString (), my_skin.customStyles [1]);
			GUI.DrawTexture (weapon_iconR, weapon.WeaponLists [weapon.CurrentWeapon].Icon);

			if (weapon.WeaponLists [weapon.CurrentWeapon].Ammo<=0 && weapon.WeaponLists [weapon.CurrentWeapon].ReloadingProcess>0)
			{
				if(!weapon.WeaponLists[weapon.CurrentWeapon].InfinityAmmo){
					// Shows the complement of ReloadingProcess as a percentage: a value of 0.37
					// gives floor(0.63 x 100) = 63%.
					GUI.Label(ammo_statusR, "Reloading "  + Mathf.Floor((1-weapon.WeaponLists[weapon.CurrentWeapon].ReloadingProcess) * 100)+"%", my_skin.customStyles[1]);
				}
			}
				else
			{
				if(!weapon.WeaponLists[weapon.CurrentWeapon].InfinityAmmo){
					GUI.Label(ammo_statusR, weapon.WeaponLists[weapon.CurrentWeapon].Ammo.ToString(), my_skin.customStyles[1]);
				}
			}
			
			// Blinks the warning: Time.time modulo 0.6 is below 0.5 for half a second of every 0.6
			// s cycle.
			if(GameManager.out_of_bound && time_left > 0 && Time.time%0.6f<0.5f){
			
			GUI.Label(out_of_bound_labelR,"Go Back Out Of Danger Zone in 00:"+time_left.ToString()+"s",my_skin.customStyles[2]);
			}
			
			if(GUI.Button(pause_btnR,"",pause_btn)){
			Mode = 2;
			show_ads();
			}
			}else{
			play = (PlayerController)FindObjectOfType(typeof(PlayerController));
			if(play){
			weapon = play.GetComponent<WeaponController>();
			}
			}
			break;
		case 1:
			if(play){
			play.Active = false;
			}
			if(show_game_end_screen){
			
			// flag_once makes the saved coin total be reread and the ads shown only on the first
			// end-screen frame, not on every OnGUI call.
			if(!flag_once){
			flag_once= true;
			total_coins  = PlayerPrefs.GetInt("total_coins");
			show_ads();
			}
			
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),mission_bg);
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);
			
			if(game_status){
			
			GUI.DrawTexture(mission_completedR,mission_completed);
			
			GUI.Label(final_coins_earned_R,game.coins.ToString(),my_skin.customStyles[5]);
			GUI.Label(final_cionsR,total_coins.ToString(),my_skin.customStyles[5]);
			GUI.Label(final_scoreR,game.Score.ToString(),my_skin.customStyles[5]);
			
				if(GUI.Button(final_restart_btnR,"",restart_btn)){
			
				// Time scale is reset before each scene load because Time.timeScale stays set
				// across scene changes.
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
				}
			
			if(GUI.Button(final_home_btnR,"",home_btn)){
			
			Time.timeScale = 1;
			Application.LoadLevel("Mainmenu");
			}
			
				if(GUI.Button(next_btnR,"",next_btn)){
			
				Time.timeScale = 1;
				// Advances the static level number and reloads the current scene, whose Start
				// reads level_no again, for example to pick the tip.
				GameManager.level_no = GameManager.level_no + 1;
				Application.LoadLevel(Application.loadedLevel);
				}
			
			}else{
			
			GUI.DrawTexture(mission_failedR,mission_failed);
			
			
			GUI.Label(final_targetR,game.total_enemy_units.ToString(),my_skin.customStyles[5]);
			GUI.Label(final_target_killedR,game.Killed.ToString(),my_skin.customStyles[5]);
			
			if(GUI.Button(restart_btnR,"",restart_btn)){
			
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);
			}
			
			if(GUI.Button(home_btnR,"",home_btn)){
			
			Time.timeScale = 1;
			Application.LoadLevel("Mainmenu");
			}
			
			
			
			}
			
			}
			break;
		case 2:
		
			if(play){
			play.Active = false;
			}
			
			Screen.lockCursor = false;
			
			// Set on every draw while paused; each button below restores it to 1 before leaving
			// Mode 2.
			Time.timeScale =0.0f;
			
			
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),mission_bg);
			GUI.DrawTexture(pause_bgR,pause_bg);
			
			
			if(GUI.Button(resume_btnR,"",resume_btn)){
			Mode = 0;
			Time.timeScale =1;
			}
			if(GUI.Button(pause_resume_btnR,"",restart_btn)){
			Mode = 0;
			Time.timeScale =1;
			Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button(pause_home_btnR,"",home_btn)){
			
			Time.timeScale =1;
			Mode = 0;
			Application.LoadLevel("Mainmenu");
			}
			break;
		}
		
	}
	
	
	public IEnumerator end_the_game(){
	
	// Mode 1 draws no end screen until this two-second wait ends and show_game_end_screen is set.
	yield return new WaitForSeconds(2);
	show_game_end_screen = true;
	
	}
	
	/// <summary>
	/// Asks the ads object found in Start to run distribute_ads; does nothing when no object had
	/// the ads_obj tag.
	/// </summary>
	public void show_ads(){
		if(ads_obj!=null){
			ads_obj.SendMessage("distribute_ads");
		}
	}
}
