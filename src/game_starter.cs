/*
 * Prepares the level before play and shows a start screen until the player touches or clicks.
 * Awake turns off the enemy spawner, takes the level number from GameManager, spawns that level's
 * environment prefab and the enemies it lists, then sets the GameUI mode to -1. OnEnable freezes
 * time once. OnGUI draws the scaled briefing screen. The first touch or mouse release restores
 * time, disables this component and sets the UI mode to 0.
 */
using UnityEngine;

public class game_starter : MonoBehaviour {


    private const float WAIT_TIME = .01f;

    private bool is_game_started;

    private int level_no;

    private GameUI gui_script;

    public bool play_it_is;

    
    public GUISkin skin;
    public GameObject[] prefabs_enemy_objs;
    public GameObject[] env_array;
    public Transform[] env_array_pos;


    public Texture2D statement_bg;
    public Rect statement_bgR;
    public Rect state_labelR;


    float waitTimer;
	public Rect typeWrighterR;


    // For typewriter
    int currentIndex;
    int counter;
    string[] mission_statements;
    private string wholeText = string.Empty;
    private string typewriterText = string.Empty;


    public Rect start_briefing_labelR;
    public GUIStyle touch_to_start;
    public Rect touch_to_startR;
    public Rect mission_labelR;
    public Texture2D start_bg;


    /// <summary>
    /// OnGUI lays out every Rect in this 1280x800 space and scales the result to the real screen.
    /// </summary>
    private float native_width = 1280;
    private float native_height = 800;
	
    private void Awake()
    {  
        EnemySpawner enemySpawner = GameObject.FindGameObjectWithTag("enemy_spawner").GetComponent<EnemySpawner>();
        enemySpawner.Enabled = false;
        enemySpawner.enemyCount = 0;
        gui_script = Camera.main.GetComponent<GameUI>();
        // When set, the scene keeps its level as placed and no level is loaded.
        if (play_it_is)
        {
            return;
        }

        // For instantiating Level Prefab
        level_no = GameManager.level_no;
        
        // A level_no of 0 is treated as unset, so level 1 is used and written back to GameManager.
        if (level_no == 0)
        {
            level_no = 1;
            GameManager.level_no = level_no;
        }

        // Slot 0 is not used as a level. With an env_array of length 4, levels 1 to 3 load as
        // given and level 4 falls back to 1.
        if (level_no >= env_array.Length)
        {
            Debug.Log("level number is greater than what we have made");
            level_no = 1;
            GameManager.level_no = level_no;
        }

        // A null slot places no environment and no enemies, though Mode is still set below.
        if (env_array[level_no] != null)
        {
            GameObject enviroment_obj = (GameObject)Instantiate(env_array[level_no], env_array_pos[level_no].position, env_array_pos[level_no].rotation);
            array_start_pos arr_pos_script = enviroment_obj.GetComponent<array_start_pos>();
            
            
            // index rises only for enemies actually spawned, so the n-th valid element uses
            // array_enemy_pos[n]. Elements outside the range of prefabs_enemy_objs are skipped and
            // use no position.
            int index = 0;
            foreach(int a in arr_pos_script.level_elements)
            {
                if (a >= 0 && a < prefabs_enemy_objs.Length)
                {
                    Instantiate(prefabs_enemy_objs[a], arr_pos_script.array_enemy_pos[index].position, Quaternion.identity);
                    index++;
                    if (a == 5) //enemy no gun
                    {
                        // Each type-5 entry turns the spawner on and adds one to its count, so
                        // three such entries leave enemyCount at 3.
                        enemySpawner.Enabled = true;
                        enemySpawner.enemyCount++;
                    }
                }
            }
        }

        // This line is reached only when a level was loaded; with play_it_is set, the early return
        // leaves Mode as it was.
        gui_script.Mode = -1;
    }

    private void OnEnable()
    {
        // The flag limits the freeze to the first enable, so later re-enables leave Time.timeScale
        // alone.
        if (!is_game_started)
        {
            is_game_started = true;
            Time.timeScale = 0;
        }

    }

    private void Start()
    {
        mission_statements = new string[] { "", "\n\n\n Use arrow for direction \n Tilt Jet towards arrow \n Hit the enemy jet when gets locked", "\n\n\n Use arrow for direction \n Tilt Jet towards arrow \n Hit the enemy jet when gets locked",
            "\n\n\n Use arrow for direction \n Tilt Jet towards arrow \n Hit the enemy jet when gets locked","\n\n\n Use arrow for direction \n Tilt Jet towards arrow \n Hit the enemy jet when gets locked",

            "\n\n\n Use arrow for direction \n Tilt Jet towards arrow \n Hit the enemy jet when gets locked",
            "\n\n\n Use arrow for direction \n Tilt Jet towards arrow \n Hit the enemy jet when gets locked",
            "\n\n\n Use arrow for direction \n Tilt Jet towards arrow \n Hit the enemy jet when gets locked",

            "\n\n\n Use arrow for direction \n Tilt Jet towards arrow \n Hit the enemy jet when gets locked",

            "\n\n\n Use arrow for direction \n Tilt Jet towards arrow \n Hit the enemy jet when gets locked",
            "\n\n\n Use arrow for direction \n Tilt Jet towards arrow \n Hit the enemy jet when gets locked",

        };
    }
	
	
	void Update () 
    { 

    }

    void OnGUI()
    {
         // These are the ratios from the 1280x800 layout to the screen. On 1920x1080, rx is 1.5
         // and ry is 1.35, so a rect at x 100 is drawn at 150.
         float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));

        // For background
        GUI.DrawTexture(new Rect(0, 0, native_width, native_height), start_bg);

        // For Level statement Background
        GUI.DrawTexture(statement_bgR, statement_bg);

        // Shows the level chosen in Awake, using custom style 7 of the skin; with play_it_is set
        // it shows 0.
        GUI.Label(mission_labelR, level_no.ToString(), skin.customStyles[7]);

         // Any touch, or a release of the left mouse button, starts play.
         if (Input.touchCount > 0 || Input.GetMouseButtonUp(0))
         {  
             start_the_game();
         }
    }

    /// <summary>
    /// Undoes the freeze from OnEnable; disabling the component stops OnGUI, which removes the
    /// start screen.
    /// </summary>
    private void start_the_game()
    {
        Time.timeScale = 1;
        enabled = false;
        gui_script.Mode = 0;
    }
}
