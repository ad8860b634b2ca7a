// Does the engine's part and no more: builds the two scenes in code (art is a blank
// placeholder), loads Mainmenu, reads typed commands and prints what each frame draws.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	// The game_starter Inspector toggle: the level scene then holds level 1 as placed by hand.
	public static bool play_it_is;

	static Program()
	{
		PlayerLoop.AddScene("Mainmenu", Mainmenu);
		PlayerLoop.AddScene("level", Level);
	}

	public static void Main(string[] args)
	{
		play_it_is = args.Contains("play_it_is");
		PlayerLoop.Load(0);
		Print(Run("wait 0"));
		string line;
		while ((line = System.Console.ReadLine()) != null)
		{
			Print(Run(line));
		}
	}

	static void Print(List<string> lines)
	{
		lines.ForEach(System.Console.WriteLine);
		System.Console.WriteLine();
	}

	// Carries out one command, then runs the next frame and gives what it drew.
	public static List<string> Run(string line)
	{
		string[] w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		KeyCode key;
		switch (w.Length == 0 ? "" : w[0] + w.Length)
		{
			case "click3":
				Input.Click(float.Parse(w[1]), float.Parse(w[2]));
				PlayerLoop.Frame();
				break;
			case "key2" when System.Enum.TryParse(w[1], out key):
				Input.Key(key);
				PlayerLoop.Frame();
				break;
			case "wait2":
				for (int i = (int)System.Math.Round(float.Parse(w[1]) / PlayerLoop.step); i > 0; i--)
				{
					PlayerLoop.Frame();
				}
				break;
			// A hit of the player's weapon (firing and aiming are not in this project).
			case "hit3":
				GameObject.Find(w[1]).GetComponent<DamageManager>().ApplyDamage(int.Parse(w[2]), GameObject.FindGameObjectWithTag("Player"));
				break;
			// Moves the player (its flight controls are not in this project).
			case "fly4":
				GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]));
				break;
			default:
				System.Console.WriteLine("unknown: " + line + " (click X Y, key Escape, wait SECONDS, hit NAME DAMAGE, fly X Y Z)");
				return new List<string>();
		}
		PlayerLoop.Frame();
		return PlayerLoop.drawn;
	}

	static GameObject Tagged(string name, string tag)
	{
		return new GameObject(name) { tag = tag };
	}

	static void Mainmenu()
	{
		GameObject camera = Tagged("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		Mainmeu menu = camera.AddComponent<Mainmeu>();
		menu.max_levels = 4;
		menu.level_selection_btnR = new Rect[4];
		camera.AddComponent<AudioSource>();
		camera.AddComponent<click_sound>();
		new GameObject("links").AddComponent<links>();
		Tagged("ads", "ads_obj").AddComponent<ads_service>();
		Placeholders();
	}

	static void Level()
	{
		GameObject camera = Tagged("Main Camera", "MainCamera");
		camera.transform.position = new Vector3(0, 120, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<GameManager>();
		camera.AddComponent<GameUI>();
		GameObject player = Tagged("player", "Player");
		player.transform.position = new Vector3(0, 100, 0);
		player.AddComponent<PlayerController>();
		player.AddComponent<WeaponController>().WeaponLists = new Weapon[] { new Weapon { Ammo = 30, Icon = new Texture2D { name = "gun" } }, new Weapon { InfinityAmmo = true, Icon = new Texture2D { name = "cannon" } } };
		player.AddComponent<DamageManager>();
		player.AddComponent<PlayerManager>();
		Tagged("enemy_spawner", "enemy_spawner").AddComponent<EnemySpawner>();
		new GameObject("radar").AddComponent<Radar2D>();
		Tagged("ads", "ads_obj").AddComponent<ads_service>();
		GameObject[] enemies = new GameObject[6];
		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i] = GameObject.Prefab("enemy" + i);
			enemies[i].AddComponent<DamageManager>();
			EnemyDead dead = enemies[i].AddComponent<EnemyDead>();
			dead.coins_earn = 10;
			dead.is_enemy_jet = i == 5;
		}
		game_starter starter = new GameObject("game_starter").AddComponent<game_starter>();
		starter.play_it_is = play_it_is;
		starter.prefabs_enemy_objs = enemies;
		starter.env_array = new GameObject[] { null, Scenery(1, 5, 9, 2), Scenery(2, 0, 1) };
		starter.env_array_pos = new Transform[] { null, Position(0, 10, 0), Position(0, 20, 0) };
		if (play_it_is)
		{
			Object.Instantiate(starter.env_array[1], new Vector3(0, 10, 0), Quaternion.identity);
			Object.Instantiate(enemies[5], new Vector3(0, 50, 400), Quaternion.identity);
			Object.Instantiate(enemies[2], new Vector3(100, 50, 400), Quaternion.identity);
		}
		Placeholders();
	}

	// A level's scenery prefab: its enemies' ids, a position for each, its kill target and its ground.
	static GameObject Scenery(int level, params int[] ids)
	{
		GameObject scenery = GameObject.Prefab("level" + level);
		array_start_pos start = scenery.AddComponent<array_start_pos>();
		start.level_elements = ids;
		start.array_enemy_pos = ids.Select((id, i) => Position(i * 100, 50, 400)).ToArray();
		scenery.AddComponent<jet_to_destroy>();
		scenery.AddComponent<Collider>();
		return scenery;
	}

	static Transform Position(float x, float y, float z)
	{
		Transform t = GameObject.Prefab("position").transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	// Gives each GUI field and clip that the scene leaves empty a blank placeholder named after
	// it, and each zero Rect a place of its own on the 1280x800 screen.
	static void Placeholders()
	{
		int place = 0;
		foreach (Object c in Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			foreach (FieldInfo f in c.GetType().GetFields())
			{
				object v = f.GetValue(c);
				Rect[] rects = v as Rect[];
				if (v is Rect && v.Equals(new Rect()))
				{
					f.SetValue(c, Place(place++));
				}
				for (int i = 0; rects != null && i < rects.Length; i++)
				{
					rects[i] = rects[i].Equals(new Rect()) ? Place(place++) : rects[i];
				}
				if (v != null)
				{
					continue;
				}
				if (f.FieldType == typeof(GUIStyle))
				{
					f.SetValue(c, new GUIStyle { name = f.Name });
				}
				else if (f.FieldType == typeof(GUISkin))
				{
					f.SetValue(c, new GUISkin { name = f.Name, customStyles = Enumerable.Range(0, 8).Select(i => new GUIStyle { name = f.Name + i }).ToArray() });
				}
				else if (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(AudioClip))
				{
					Object blank = (Object)System.Activator.CreateInstance(f.FieldType);
					blank.name = f.Name;
					f.SetValue(c, blank);
				}
			}
		}
	}

	static Rect Place(int i)
	{
		return new Rect(i % 8 * 160, i / 8 * 160, 160, 160);
	}
}
