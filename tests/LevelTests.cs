/*
 * Drives the level scene through Program's commands and checks what the frames draw and what
 * GameManager, GameUI and PlayerPrefs hold: enemy placing, briefing, HUD, pause, scoring, mission
 * end and the play area. Each test loads scene 1 afresh through Level, which sets
 * GameManager.level_no first, and Play then taps past the briefing.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static GameUI Level(int level)
	{
		// Set before the load so the new scene can read it; scene 1 is "level".
		GameManager.level_no = level;
		PlayerLoop.Load(1);
		return Find<GameUI>();
	}

	// Past the briefing's tap.
	static GameUI Play(int level)
	{
		GameUI gui = Level(level);
		Run("click 1 1");
		return gui;
	}

	static DamageManager Player()
	{
		return GameObject.FindGameObjectWithTag("Player").GetComponent<DamageManager>();
	}

	[Fact]
	public void LevelPlacesItsSceneryAndValidEnemies()
	{
		// Scenery 1 lists ids 5, 9 and 2 at x 0, 100 and 200; the test expects 9, past the six
		// prefabs, dropped and enemy2 at x 100.
		Level(1);
		Assert.Equal(new Vector3(0, 10, 0), GameObject.Find("level1").transform.position);
		Assert.Equal(new Vector3(0, 50, 400), GameObject.Find("enemy5").transform.position);
		Assert.Equal(new Vector3(100, 50, 400), GameObject.Find("enemy2").transform.position);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(EnemyDead)).Length);
		EnemySpawner spawner = Find<EnemySpawner>();
		Assert.True(spawner.Enabled);
		Assert.Equal(1, spawner.enemyCount);

		// Levels without scenery, 3 and 0 (a null slot), are expected to fall back to level 1.
		Level(3);
		Assert.Equal(1, GameManager.level_no);
		Assert.NotNull(GameObject.Find("level1"));
		Level(0);
		Assert.Equal(1, GameManager.level_no);
	}

	[Fact]
	public void BriefingFreezesTimeUntilATap()
	{
		GameUI gui = Level(1);
		float time = Time.time;
		// wait 1 runs 51 frames of 0.02 s times timeScale, so an unchanged Time.time means
		// timeScale is 0 during the briefing.
		string briefing = Run("wait 1");
		Assert.Equal(time, Time.time);
		Assert.Equal(-1, gui.Mode);
		Assert.Contains("texture start_bg", briefing);
		Assert.Contains("texture statement_bg", briefing);
		Assert.Contains("label \"1\"", briefing);
		Assert.Contains("label \"0/2\"", Run("click 1 1"));
		Assert.Equal(0, gui.Mode);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HudShowsKillsHealthScoreCoinsAndAmmo()
	{
		Play(1);
		string hud = Run("hit enemy5 100");
		Assert.Contains("label \"1/2\"", hud);
		Assert.Contains("label \"100%\"", hud);
		Assert.Contains("label \"250\"", hud);
		Assert.Contains("label \"10\"", hud);
		Assert.Contains("texture gun", hud);
		Assert.Contains("label \"30\"", hud);

		Weapon[] weapons = Find<WeaponController>().WeaponLists;
		weapons[0].Ammo = 0;
		weapons[0].ReloadingProcess = 0.25f;
		// ReloadingProcess runs from 1 down to 0, so 0.25 left reads as 75%.
		Assert.Contains("label \"Reloading 75%\"", Run("wait 0"));
		weapons[1].Ammo = 7;
		Find<WeaponController>().CurrentWeapon = 1;
		hud = Run("wait 0");
		Assert.Contains("texture cannon", hud);
		Assert.DoesNotContain("\"7\"", hud);
	}

	[Fact]
	public void AltitudeIsThePlayersHeightOverTheGround()
	{
		GameUI gui = Play(1);
		Run("fly 0 70 0");
		Run("wait 0.2");
		// Level 1's scenery, whose Collider is the ground, stands at y 10, so the ray down from y
		// 70 meets it after 60.
		Assert.Equal(60, gui.altitude);
	}

	[Fact]
	public void RadarKeepsBelowThePlayerWithItsYaw()
	{
		Play(1);
		GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(10, 90, 0);
		Run("fly 5 100 7");
		Transform radar = Find<Radar2D>().transform;
		// Expected 38 below the player, keeping the yaw of 90 but not the pitch of 10.
		Assert.Equal(new Vector3(5, 62, 7), radar.position);
		Assert.Equal(new Vector3(0, 90, 0), radar.eulerAngles);
	}

	[Fact]
	public void PauseStopsTimeAndResumesRestartsOrGoesHome()
	{
		GameUI gui = Play(1);
		Assert.Contains("texture pause_bg", Run("key Escape"));
		Assert.Equal(2, gui.Mode);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("ad would show", output.ToString());
		Click(gui.resume_btnR);
		Assert.Equal(0, gui.Mode);
		Assert.Equal(1, Time.timeScale);

		Click(gui.pause_btnR);
		Assert.Equal(2, gui.Mode);
		// This button is expected to reload the level: a new GameUI, with scene 1 still loaded.
		Click(gui.pause_resume_btnR);
		Assert.NotSame(gui, Find<GameUI>());
		Assert.Equal(1, Application.loadedLevel);

		gui = Play(1);
		Click(gui.pause_btnR);
		Click(gui.pause_home_btnR);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void OnlyAKillByThePlayerAwardsScoreAndCoins()
	{
		Play(1);
		GameManager game = Find<GameManager>();
		Run("hit enemy5 40");
		Assert.Equal(60, GameObject.Find("enemy5").GetComponent<DamageManager>().HP);
		Assert.Equal(0, game.Killed);
		Run("hit enemy5 60");
		Assert.Null(GameObject.Find("enemy5"));
		Assert.Equal(250, game.Score);
		Assert.Equal(10, game.coins);
		Assert.Equal(1, game.Killed);

		// Credited to the camera, not the player, so no score or kill is expected. Checking null
		// with no frame run relies on the stub's Destroy removing the object at once.
		GameObject.Find("enemy2").GetComponent<DamageManager>().ApplyDamage(100, game.gameObject);
		Assert.Null(GameObject.Find("enemy2"));
		Assert.Equal(250, game.Score);
		Assert.Equal(1, game.Killed);
	}

	[Fact]
	public void MissionCompleteSavesCoinsUnlocksTheNextAndLeadsOn()
	{
		PlayerPrefs.SetInt("total_coins", 5);
		GameUI gui = Play(1);
		Run("hit enemy5 100");
		Run("hit enemy2 100");
		Assert.Equal(1, gui.Mode);
		Assert.True(gui.game_status);
		// 5 saved beforehand plus 10 for each of the two kills; level_no 1 + 1 is unlocked.
		Assert.Equal(25, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlocked_mission"));
		// 96 then 6 frames, so the screen is expected between about 1.92 and 2.04 s after the
		// second kill's frame.
		Assert.DoesNotContain("mission_completed", Run("wait 1.9"));
		string done = Run("wait 0.1");
		Assert.Contains("texture mission_completed", done);
		Assert.Contains("label \"20\"", done);
		Assert.Contains("label \"25\"", done);
		Assert.Contains("label \"500\"", done);

		Click(gui.next_btnR);
		Assert.Equal(2, GameManager.level_no);
		Assert.NotNull(GameObject.Find("level2"));
	}

	[Fact]
	public void MissionFailedTypesTheTipThenShowsTheFailedScreen()
	{
		GameUI gui = Play(1);
		Run("hit enemy5 100");
		Player().ApplyDamage(100, null);
		// typewriterText is private, so reflection reads how much of the tip is typed so far.
		FieldInfo typed = typeof(GameUI).GetField("typewriterText", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.DoesNotContain("mission_failed", Run("wait 1"));
		Assert.Equal(1, gui.Mode);
		Assert.False(gui.game_status);
		Assert.StartsWith("Enemies are", (string)typed.GetValue(gui));
		string failed = Run("wait 1.5");
		Assert.Equal("Enemies are having flak cannon\nTry to hit enemy from far", typed.GetValue(gui));
		Assert.Contains("texture mission_failed", failed);
		Assert.Contains("label \"2\"", failed);
		Assert.Contains("label \"1\"", failed);
		Assert.Equal(0, PlayerPrefs.GetInt("total_coins"));

		Click(gui.home_btnR);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void OutOfBoundsCountsDownAndFailsTheMissionAtZero()
	{
		GameUI gui = Play(1);
		Run("fly 2000 100 0");
		Assert.True(GameManager.out_of_bound);
		// 2000 squared exceeds 1000 squared; after one 0.02 s frame, 10 - (int)0.02 leaves 10.
		Assert.Equal(10, gui.time_left);
		Run("wait 3");
		Assert.Equal(7, gui.time_left);
		Run("fly 0 100 0");
		Assert.False(GameManager.out_of_bound);
		Run("fly 0 100 2000");
		Assert.Equal(10, gui.time_left);
		// 506 frames reach about 10.12 s outside: time_left hits 0, the player's whole HP is
		// taken, and the next frame ends the mission.
		Run("wait 10.1");
		Assert.Equal(0, Player().HP);
		Assert.Equal(1, gui.Mode);
		Assert.False(gui.game_status);
	}

	[Fact]
	public void PlacedByHandTheTapStillStartsTheGame()
	{
		// A static field that outlives the test, so finally puts it back.
		Program.play_it_is = true;
		try
		{
			GameUI gui = Level(1);
			Assert.NotNull(GameObject.Find("enemy5"));
			Run("click 1 1");
			Assert.Equal(0, gui.Mode);
			Assert.Equal(1, Time.timeScale);
		}
		finally
		{
			Program.play_it_is = false;
		}
	}
}
