using UnityEngine;

/// <summary>
/// On the level's main camera: the mission's score, coins and kills, the play area, and the end
/// of the mission.
/// </summary>
public class GameManager : MonoBehaviour
{
	// The chosen mission, carried from the menu into the level scene.
	public static int level_no;
	public static bool out_of_bound;

	public int Score;
	public int coins;
	public int Killed;
	public int total_jet_should_destroyed;
	public int total_enemy_units;

	// Farther than this from the world's origin, on the ground plane, the player is out of bounds.
	public float play_area_radius = 1000;
	// Seconds out of bounds before the player is lost.
	public int out_of_bound_limit = 10;

	private float inside_time;
	private GameUI gui;
	private DamageManager player_damage;

	void Start()
	{
		gui = GetComponent<GameUI>();
		player_damage = GameObject.FindGameObjectWithTag("Player").GetComponent<DamageManager>();
		total_jet_should_destroyed = ((jet_to_destroy)FindObjectOfType(typeof(jet_to_destroy))).total_jet_to_destroy;
		total_enemy_units = FindObjectsOfType(typeof(EnemyDead)).Length;
		inside_time = Time.time;
	}

	void Update()
	{
		if (gui.Mode != 0)
		{
			return;
		}
		if (Killed >= total_jet_should_destroyed)
		{
			PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") + coins);
			if (PlayerPrefs.GetInt("unlocked_mission") < level_no + 1)
			{
				PlayerPrefs.SetInt("unlocked_mission", level_no + 1);
			}
			gui.game_status = true;
			end_mission();
		}
		else if (player_damage.HP <= 0)
		{
			end_mission();
		}
		else
		{
			Vector3 p = player_damage.transform.position;
			out_of_bound = p.x * p.x + p.z * p.z > play_area_radius * play_area_radius;
			if (!out_of_bound)
			{
				inside_time = Time.time;
			}
			gui.time_left = out_of_bound_limit - (int)(Time.time - inside_time);
			if (gui.time_left <= 0)
			{
				player_damage.ApplyDamage(player_damage.HP, null);
			}
		}
	}

	void end_mission()
	{
		gui.Mode = 1;
		gui.StartCoroutine(gui.end_the_game());
	}

	// Each score added is a kill.
	public void AddScore(int score)
	{
		Score += score;
		Killed++;
	}

	public void AddCoins(int coin)
	{
		coins += coin;
	}
}
