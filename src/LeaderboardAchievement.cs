/*
 * Activates Google Play Games as the Social platform, tries sign-in on the first launch ever, and
 * then works from the GUI loop. While signed in, each pass turns PlayerPrefs unlock flags into
 * achievement reports, each sent once, and posts the LevelsPlayed count to a leaderboard once per
 * Start. Two corner buttons open the achievements and leaderboard screens, signing in first if
 * needed. They are drawn only while mainScreen is true, and MainMenuScript clears and sets that
 * flag as other panels open and close.
 */
using UnityEngine;

public class LeaderboardAchievement : MonoBehaviour {
	
	/// <summary>
	/// Achievement IDs for each cleared level and the leaderboard ID that receives the LevelsPlayed
	/// score, filled in the inspector.
	/// </summary>
	public string level1ClearedAID, level3ClearedAID, level5ClearedAID, level7ClearedAID, level9ClearedAID, level10ClearedAID, levelPlayedLID; 

	/// <summary>
	/// Runtime state written by MainMenuScript, so it is hidden from the inspector; false hides
	/// both corner buttons.
	/// </summary>
	[HideInInspector]
	public bool mainScreen;

	public GUISkin mainMenuSkin;



	void Start ()
	{
		// Activate makes Play Games the backend for every Social call below, so it has to run
		// before any of them.
		GooglePlayGames.PlayGamesPlatform.Activate();
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		
		mainScreen = true;


		// GetInt returns 0 for a missing key, so automatic sign-in is attempted only on the very
		// first launch; later launches wait for a button press.
		if(PlayerPrefs.GetInt("OnceOnly") == 0)
		{
			Social.localUser.Authenticate((bool success) => {
			});
			
			PlayerPrefs.SetInt("OnceOnly", 1);
		}
		
		// Arms a single score post for this Start; OnGUI clears it once the user is signed in.
		PlayerPrefs.SetInt("PostScore",1);
	}
	

	void OnGUI()
	{
		// A lower depth draws on top, so these buttons stay above MainMenuScript's full-screen
		// textures at the default depth.
		GUI.depth = -2;
		
		if(Social.localUser.authenticated)
		{
			// Clearing level N is detected by level N+1 being unlocked. An empty LevelN key means
			// not yet reported, and it is set right after the request whatever the callback says,
			// so each achievement is sent at most once.
			if(PlayerPrefs.GetString("UnlockedLevel2") == "TRUE" && PlayerPrefs.GetString("Level1") == string.Empty)
			{
				Social.ReportProgress(level1ClearedAID, 100.0f, (bool success) => {
				});
				
				PlayerPrefs.SetString("Level1", "done");
			}
			
			if(PlayerPrefs.GetString("UnlockedLevel4") == "TRUE" && PlayerPrefs.GetString("Level3") == string.Empty)
			{
				Social.ReportProgress(level3ClearedAID, 100.0f, (bool success) => {
				});
				
				PlayerPrefs.SetString("Level3","done");
			}
			
			if(PlayerPrefs.GetString("UnlockedLevel6") == "TRUE" && PlayerPrefs.GetString("Level5") == string.Empty)
			{
				Social.ReportProgress(level5ClearedAID, 100.0f, (bool success) => {
				});
				
				PlayerPrefs.SetString("Level5","done");
			}
			
			if(PlayerPrefs.GetString("UnlockedLevel8") == "TRUE" && PlayerPrefs.GetString("Level7") == string.Empty)
			{
				Social.ReportProgress(level7ClearedAID, 100.0f, (bool success) => {
				});
				
				PlayerPrefs.SetString("Level7","done");
			}
			
			if(PlayerPrefs.GetString("UnlockedLevel10") == "TRUE" && PlayerPrefs.GetString("Level9") == string.Empty)
			{
				Social.ReportProgress(level9ClearedAID, 100.0f, (bool success) => {
				});
				
				PlayerPrefs.SetString("Level9","done");
			}
			
			// The last level has no next level to unlock, so it keys off GameComplete instead.
			if(PlayerPrefs.GetString("GameComplete") == "TRUE" && PlayerPrefs.GetString("Level10") == string.Empty)
			{
				Social.ReportProgress(level10ClearedAID, 100.0f, (bool success) => {
				});
				
				PlayerPrefs.SetString("Level10","done");
				
			}
		}
		
		if(mainScreen && GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * 0.05f, Screen.width * 0.06f, Screen.height * 0.095f), string.Empty, mainMenuSkin.customStyles[23]))
		{
			if(!Social.localUser.authenticated)
			{
				// Sign-in completes later, so the UI is asked for once it succeeds.
				Social.localUser.Authenticate((bool success) => {
					if(success)
					{
						Social.ShowAchievementsUI();
					}
				});
			}
			else
			{
				Social.ShowAchievementsUI();
			}
		}
		
		// The flag is cleared before reporting, so the repeated OnGUI passes send the score only
		// once.
		if(PlayerPrefs.GetInt("PostScore") == 1 && Social.localUser.authenticated)
		{
			PlayerPrefs.SetInt("PostScore",0);
			
			Social.ReportScore(PlayerPrefs.GetInt("LevelsPlayed"), levelPlayedLID, (bool success) => {
			});
		}
		
		if(mainScreen && GUI.Button(new Rect(Screen.width * 0.15f, Screen.height * 0.05f, Screen.width * 0.06f, Screen.height * 0.095f), string.Empty, mainMenuSkin.customStyles[22]))
		{
			if(!Social.localUser.authenticated)
			{
				Social.localUser.Authenticate((bool success) => {
					if(success)
					{
						Social.ShowLeaderboardUI();
					}
				});
			}
			else
			{
				Social.ShowLeaderboardUI();
			}
		}
	}
}
