/*
 * Drives the whole program through Program.Begin and Program.Do as a player would, then checks the
 * returned screen text and the lines that the stub engine and services print to the console. Each
 * test gets a new GameTest, whose constructor removes the prefs file and captures console output
 * before any step runs. Menu restarts the engine through Begin, so a test can call Menu twice to
 * start again while keeping the prefs saved so far. Parallel runs are turned off because the
 * engine, GUI, prefs file and console output are all shared static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program with no saved prefs, taps through to the main menu and types its commands.
/// </summary>
public abstract class GameTest
{
	/// <summary>
	/// Everything written to the console during the test collects here, including the stub ad,
	/// analytics and games lines, and Count searches it.
	/// </summary>
	protected readonly StringWriter printed = new StringWriter();
	
	protected GameTest ()
	{
		// File.Delete does nothing when the file is absent, and PlayerPrefs then reads every key
		// as an empty string.
		File.Delete("prefs.txt");
		Console.SetOut(printed);
	}
	
	protected static string Menu (params string[] commands)
	{
		string screen = Program.Begin();
		
		// Space on the tap screen and then 0.1 s (3 frames at 30 per second) come first, so the
		// given commands start on the main menu, which is built at the end of the Space frame.
		foreach(string command in new[] { "key Space", "wait 0.1" }.Concat(commands))
		{
			screen = Program.Do(command);
		}
		
		return screen;
	}
	
	protected int Count (string text)
	{
		// Splitting on the text gives one more piece than there are matches: "a x b x" split on
		// "x" gives three pieces, so the count is 2.
		return printed.ToString().Split(text).Length - 1;
	}
}

public class MainMenuTests : GameTest
{
	[Fact]
	public void KeyOnTapScreenClicksAndLoadsTheMenu ()
	{
		string screen = Menu();
		// Both lines must appear together and in this order, the click sound before the request
		// for scene 1.
		Assert.Contains("one shot click\nload level 1\n", printed.ToString());
		Assert.Contains("button play", screen);
	}
	
	[Fact]
	public void FirstStartSavesDefaultsAndPlaysMusic ()
	{
		Menu();
		Assert.Equal("TRUETRUETRUE", PlayerPrefs.GetString("UnlockedLevel1") + PlayerPrefs.GetString("Sound") + PlayerPrefs.GetString("Music"));
		Assert.Equal(1, Count("music play"));
	}
	
	[Fact]
	public void SavedSoundAndMusicOffAreKept ()
	{
		// Prefs written before Menu act as a previous run's settings, because nothing clears the
		// file after the constructor.
		PlayerPrefs.SetString("Sound", "FALSE");
		PlayerPrefs.SetString("Music", "FALSE");
		Menu();
		Assert.Equal(1, Count("one shot click (muted)"));
		Assert.Equal(1, Count("music stop"));
		Assert.Equal(0, Count("music play"));
	}
	
	[Fact]
	public void LevelSelectStaysInRangeLocksLevelsAndGoesBack ()
	{
		Assert.Contains("label LEVEL 1", Menu("click play", "wait 0.1", "click previous", "wait 0.1"));
		
		// Ten next clicks from level 1 would go past level 10 unless the select stops there, and
		// with fresh prefs no screen along the way may offer a level button.
		string screen = string.Join("", Enumerable.Range(0, 10).Select(i => Program.Do("click next") + Program.Do("wait 0.1")));
		Assert.EndsWith("label LEVEL 10\nbutton back\nbutton previous\nbutton next\ntexture lockTex\n--", screen);
		Assert.DoesNotContain("button level", screen);
		
		Program.Do("click back");
		Assert.Contains("button achievements", Program.Do("wait 0.1"));
	}
	
	[Fact]
	public void UnlockedLevelLoadsItsScene ()
	{
		// The level1 button loads build scene 2, following Program.Scene's numbering.
		Assert.EndsWith("texture screenBG3\ntexture loadingTex\n--", Menu("click play", "wait 0.1", "click level1"));
		Assert.Contains("ad: banner destroyed\nload level 2\n", printed.ToString());
		// Object's bool conversion is false both for null and for a destroyed object.
		Assert.True(GameObject.Find("IntroCam"));
	}
	
	[Fact]
	public void SettingsTogglesMusicAndSoundThenFadesOut ()
	{
		Menu("click settings", "wait 1", "click musicOn", "click soundOn");
		Assert.Equal("FALSEFALSE", PlayerPrefs.GetString("Music") + PlayerPrefs.GetString("Sound"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, Count("music stop"));
		
		Program.Do("click musicOff");
		Program.Do("click soundOff");
		Assert.Equal("TRUETRUE", PlayerPrefs.GetString("Music") + PlayerPrefs.GetString("Sound"));
		Assert.Equal(1, AudioListener.volume);
		// There are two plays: one from the first menu load and one from turning the music back
		// on.
		Assert.Equal(2, Count("music play"));
		
		Program.Do("click settings");
		string screen = Program.Do("wait 1");
		Assert.DoesNotContain("soundOn", screen);
		Assert.Contains("button achievements", screen);
	}
	
	[Fact]
	public void MoreAppsOpensTheStoreAndClosesSettings ()
	{
		string screen = Menu("click settings", "wait 1", "click moreApps", "wait 1");
		Assert.Equal(1, Count("open URL https://play.google.com/store/apps/dev"));
		Assert.DoesNotContain("musicOn", screen);
	}
	
	[Fact]
	public void EscapeOpensExitPanel ()
	{
		Assert.Contains("texture exitBG", Menu("key Escape", "wait 0.1"));
		Program.Do("click exitNo");
		Assert.Contains("button achievements", Program.Do("wait 0.1"));
		
		Program.Do("key Escape");
		Program.Do("click exitYes");
		Assert.True(Engine.quit);
	}
}

public class LeaderboardAchievementTests : GameTest
{
	[Fact]
	public void OnlyFirstStartSignsInByItself ()
	{
		Menu();
		// The second start finds the prefs that the first one left and must not sign in by itself,
		// so only the leaderboard click adds the second sign-in.
		Menu("wait 1");
		Assert.Equal(1, Count("games: signed in"));
		
		Program.Do("click leaderboard");
		Assert.Equal(2, Count("games: signed in"));
		Assert.Equal(1, Count("games: leaderboard: "));
	}
	
	[Fact]
	public void ClearedLevelsAreReportedOnce ()
	{
		PlayerPrefs.SetString("UnlockedLevel2", "TRUE");
		PlayerPrefs.SetString("GameComplete", "TRUE");
		Menu("wait 1");
		// Each cleared level is reported once across both menu loads, and no other achievement is
		// reported.
		Menu("click achievements", "wait 1");
		Assert.Equal(1, Count("games: achievement level1ClearedAID 100%"));
		Assert.Equal(1, Count("games: achievement level10ClearedAID 100%"));
		Assert.Equal(2, Count("games: achievement "));
		Assert.Equal("done", PlayerPrefs.GetString("Level1"));
	}
	
	[Fact]
	public void LevelsPlayedIsPostedOncePerMenuLoad ()
	{
		PlayerPrefs.SetInt("LevelsPlayed", 7);
		Menu("wait 1");
		Assert.Equal(1, Count("games: score 7 on levelPlayedLID"));
	}
	
	[Fact]
	public void ButtonsAnswerOnlyOnMainScreen ()
	{
		foreach(string panel in new[] { "click play", "click settings", "key Escape" })
		{
			Assert.DoesNotContain("button leaderboard", Menu(panel, "wait 0.1"));
		}
	}
}

public class IntroCameraTests : GameTest
{
	static Vector3 IntroPosition ()
	{
		return GameObject.Find("IntroCam").transform.position;
	}
	
	[Fact]
	public void FliesThroughTheNodesThenHandsOver ()
	{
		// started is static and outlives the engine restart, so it is reset by hand.
		CanControlScript.started = false;
		// After 1.9 s (57 frames) of waiting, the camera must still be at startPos.
		Menu("click play", "wait 0.1", "click level1", "wait 1.9");
		Assert.Equal(new Vector3(0, 30, -60), IntroPosition());
		
		float nearest = float.MaxValue;
		
		// Each step is one frame, since 0.03 s times 30 rounds to 1, and the loop ends once z
		// reaches 0, which is endPos's z, because every earlier node has a negative z.
		for(int frame = 0; frame < 150 && IntroPosition().z < 0; frame++)
		{
			Program.Do("wait 0.03");
			nearest = Math.Min(nearest, Vector3.Distance(IntroPosition(), GameObject.Find("node1").transform.position));
		}
		
		Assert.True(nearest < 1);
		Assert.Equal(new Vector3(0, 5, 0), IntroPosition());
		// The intro camera and the locked controls last at least another 1.9 s after the flight
		// ends.
		Assert.Contains("camera IntroCam", Program.Do("wait 1.9"));
		Assert.False(CanControlScript.started);
		
		Assert.Equal("camera GameCam at (0.0, 5.0, 0.0)\n--", Program.Do("wait 0.2"));
		Assert.True(CanControlScript.started);
		Assert.Null(GameObject.Find("IntroCam"));
	}
	
	[Fact]
	public void KeySkipsTheFlight ()
	{
		CanControlScript.started = false;
		Menu("click play", "wait 0.1", "click level1", "wait 2.5");
		// Space skips straight to the hand-over within that one frame.
		Assert.Equal("camera GameCam at (0.0, 5.0, 0.0)\n--", Program.Do("key Space"));
		Assert.True(CanControlScript.started);
	}
}
