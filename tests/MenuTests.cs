/*
 * Holds the base class that every test class derives from, and the main-menu tests. GameTest
 * resets PlayerPrefs and play_it_is and captures the console before each test, and its Run, Click
 * and Find drive Program's commands. Tests run one at a time because the scene, time, input and
 * prefs are all static.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the example does: its scenes, one frame's input, what the next frame drew.
public class GameTest
{
	protected StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before each one; touching
	/// Program.play_it_is also runs Program's static constructor, which registers the scenes.
	/// </summary>
	public GameTest()
	{
		PlayerPrefs.DeleteAll();
		Program.play_it_is = false;
		System.Console.SetOut(output);
	}

	protected static string Run(string command)
	{
		return string.Join("\n", Program.Run(command));
	}

	protected static string Click(Rect r)
	{
		// Clicks the rect's centre: a rect at (160, 0, 160, 160) gives click 240 80.
		return Run("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2));
	}

	protected static T Find<T>() where T : Object
	{
		return (T)Object.FindObjectOfType(typeof(T));
	}
}

public class MenuTests : GameTest
{
	[Fact]
	public void MainScreenOpensMissionSelectionWithOnlyUnlockedMissions()
	{
		PlayerLoop.Load(0);
		Mainmeu menu = Find<Mainmeu>();
		string main = Run("wait 0");
		Assert.Contains("texture title", main);
		Assert.Contains("button rate_us", main);
		Assert.Contains("ad would show", output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("unlocked_mission"));

		string selection = Click(menu.play_btnR);
		Assert.Contains("label \"1\"", selection);
		Assert.DoesNotContain("label \"2\"", selection);
		// Mission 2 is locked, so clicking it is expected to draw the very same frame.
		Assert.Equal(selection, Click(menu.level_selection_btnR[2]));
		Assert.Contains("texture title", Run("key Escape"));
	}

	[Fact]
	public void ChoosingAMissionShowsTheLoadingScreenThenLoadsTheLevel()
	{
		PlayerLoop.Load(0);
		Mainmeu menu = Find<Mainmeu>();
		Click(menu.play_btnR);
		Assert.Contains("\"Loading...\"", Click(menu.level_selection_btnR[1]));
		Assert.Equal(1, GameManager.level_no);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Find<game_starter>());
	}

	[Fact]
	public void ShareMoreGamesAndRateUsClickAndReachTheirHosts()
	{
		PlayerLoop.Load(0);
		Mainmeu menu = Find<Mainmeu>();
		Click(menu.share_btnR);
		Click(menu.games_btnR);
		Click(menu.rate_usR);
		// Each button is expected to play the click clip before it acts.
		Assert.Equal("ad would show\nPlayOneShot click\nShare title \"\" subject \"\" text \"\"\nPlayOneShot click\n"
			+ "OpenURL https://play.google.com/store/apps/developer?id=Example+Studio\nPlayOneShot click\n"
			+ "OpenURL https://play.google.com/store/apps/details?id=com.example.skyduel\n", output.ToString());
	}

	[Fact]
	public void AmazonGetsTheAmazonLinks()
	{
		GameObject amazon = GameObject.Prefab("links");
		amazon.AddComponent<links>().plate_form = links.game_for.amazon;
		// Instantiate outside a scene build runs the copy's Awake and OnEnable at once, which is
		// when the links are expected to be set.
		Object.Instantiate(amazon, new Vector3(), Quaternion.identity);
		Assert.Equal("amzn://apps/android?p=com.example.skyduel", links.rate_us_link);
		Assert.Equal("amzn://apps/android?p=com.example.skyduel&showAll=1", links.more_games_link);
	}
}
