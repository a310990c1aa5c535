/*
 * Runs the main menu as a set of flags drawn in OnGUI: home screen, level picker (play), a
 * settings pop-out over the home screen, an exit prompt and a loading screen. Update animates val
 * between 0 and 1 for the pop-out, and OnGUI uses it as both alpha and size for the two toggle
 * buttons. Music and sound choices live in PlayerPrefs as "TRUE"/"FALSE" strings and are applied
 * to this object's AudioSource and the AudioListener. It drives the LeaderboardAchievement on the
 * same GameObject, clearing its mainScreen while another panel covers the home screen and setting
 * it again on return.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	public GUISkin mainMenuSkin;
	
	public Texture2D screenBG, screenBG2, screenBG3, exitBG, lockTex, loadingTex;
	public AudioClip appearWave, backWave, click, back, menuAppear, changeChoice;
	
	/// <summary>
	/// Fetched in Awake from this same GameObject; without that component, every mainScreen write
	/// below throws.
	/// </summary>
	private LeaderboardAchievement LBA;
	
	private Rect settingsRect, missionRect;
	private Vector2 settingsRectCenter;
	
	/// <summary>
	/// positive and negative give the direction of val's animation, opening or closing.
	/// </summary>
	private bool play, settings, positive, negative, exit, loading;
	
	private float val;
	
	private int levelNum;
	
	void Start () 
	{
		if(GoogleAnalyticsV3.instance)
		{
			GoogleAnalyticsV3.instance.LogScreen("Main Menu");
		}
		
		// This start value is never drawn: settings stays false until the settings button resets
		// val to 0.
		val = 2;
		
		positive = false;
		negative = false;
		
		play = false;
		settings = false;
		exit = false;
		loading = false;
		
		levelNum = 1;
		
		// Integer math scales the font to 5% of screen width, e.g. 1280 * 50 / 1000 = 64.
		mainMenuSkin.label.fontSize = Screen.width * 50 / 1000;
		
		missionRect = new Rect(Screen.width * 0.339f, Screen.height * 0.3125f, Screen.width * 0.3175f, Screen.height * 0.3825f);
		
		settingsRect = new Rect(Screen.width * 0.15f, Screen.height * 0.35f, Screen.width * 0.15f, Screen.height * 0.25f);
		// Anchor of the settings pop-out, e.g. on a 1000x800 screen the rect spans x 150..300 and
		// y 280..480, giving a center of (225, 380).
		settingsRectCenter = new Vector2( (settingsRect.xMin + settingsRect.xMax) / 2, (settingsRect.yMin + settingsRect.yMax) / 2);
		
		// GetString returns an empty string for a missing key, so this marks first runs: level 1
		// is always unlocked and sound and music start on.
		if(PlayerPrefs.GetString("UnlockedLevel1") == string.Empty)
		{
			PlayerPrefs.SetString("UnlockedLevel1", "TRUE");
		}
		
		if(PlayerPrefs.GetString("Sound") == string.Empty)
		{
			PlayerPrefs.SetString("Sound", "TRUE");
		}
		
		if(PlayerPrefs.GetString("Music") == string.Empty)
		{
			PlayerPrefs.SetString("Music", "TRUE");
		}
		
		if(PlayerPrefs.GetString("Sound") == "FALSE")
		{
			AudioListener.volume = 0.0f;
		}
		else
		{
			AudioListener.volume = 1.0f;
		}
		
		if(PlayerPrefs.GetString("Music") == "FALSE")
		{
			audio.Stop();
		}
		else
		{
			audio.Play();
		}
	}
	
	void Awake()
	{
		LBA = gameObject.GetComponent<LeaderboardAchievement>();
	}
	
	void Update()
	{
		if(positive)
		{
			// Aiming past 1 makes val actually reach 1 instead of closing in forever; each frame
			// closes 10% of the gap (0, 0.12, 0.228, ...), so speed depends on frame rate.
			val = Mathf.Lerp(val, 1.2f, 0.1f);
		}
		
		if(negative)
		{
			val = Mathf.Lerp(val, -0.2f, 0.1f);
		}
		
		// Closing is complete: hide the pop-out and bring back the corner buttons.
		if(negative && val <= 0)
		{
			val = 0;
			negative = false;
			settings = false;
			
			LBA.mainScreen = true;
		}
		
		if(positive && val >= 1)
		{
			positive = false;
			val = 1;
		}
		
		// LeaderboardAchievement.Start sets mainScreen to true, so the picker hides the corner
		// buttons again every frame it is open.
		if(play && LBA.mainScreen)
		{
			LBA.mainScreen = false;
		}
	}
	
	void OnGUI()
	{
		
		if(!play && !exit && !loading)
		{
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), screenBG);
			
			// The else-if chain handles at most one button per GUI event, and Escape only when no
			// button fired.
			if(GUI.Button(new Rect(Screen.width * 0.375f, Screen.height * 0.275f, Screen.width * 0.25f, Screen.height * 0.4f), string.Empty, mainMenuSkin.customStyles[0]))
			{
				GoogleAnalyticsV3.instance.LogEvent("Fire Truck", "Main Menu", "Play Button", 1);
				
				audio.PlayOneShot(click);
				play = true;
				
				settings = false;
				negative = false;
				positive = false;
			}
			else if(GUI.Button(settingsRect, string.Empty, mainMenuSkin.customStyles[1]))
			{
				GoogleAnalyticsV3.instance.LogEvent("Fire Truck", "Main Menu", "Settings Button", 1);
				
				// The same button toggles: when closed it opens from val 0; when open it starts
				// closing, and settings stays true until Update finishes the close.
				if(!settings)
				{
					audio.PlayOneShot(appearWave);
					val = 0;
					
					positive = true;
					negative = false;
				}
				else
				{
					positive = false;
					audio.PlayOneShot(backWave);
					negative = true;
				}
				
				settings = true;
				
				LBA.mainScreen = false;
			}
			else if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.375f, Screen.width * 0.2f, Screen.height * 0.175f), string.Empty, mainMenuSkin.customStyles[2]))
			{
				audio.PlayOneShot(click);
				
				GoogleAnalyticsV3.instance.LogEvent("Fire Truck", "Main Menu", "More Apps", 1);
				
				Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en");
				
				// Leaving for the store link also closes an open settings pop-out.
				if(settings)
				{
					positive = false;
					negative = true;
					
					audio.PlayOneShot(backWave);
				}
			}
			else if(Input.GetKey(KeyCode.Escape))
			{
				audio.PlayOneShot(menuAppear);
				exit = true;
				
				settings = false;
				negative = false;
				positive = false;
				
				LBA.mainScreen = false;
			}
		}
		else if(play)
		{		
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), screenBG2);
			GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.75f, Screen.width * 0.5f, Screen.height * 0.3f), "LEVEL " + levelNum, mainMenuSkin.label);
			
			if(GUI.Button(new Rect(Screen.width * 0.025f, Screen.height * 0.9f, Screen.width * 0.2f, Screen.height * 0.075f), string.Empty, mainMenuSkin.customStyles[3]))
			{
				audio.PlayOneShot(back);
				play = false;
				
				LBA.mainScreen = true;
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.025f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.height * 0.1f), string.Empty, mainMenuSkin.customStyles[9]))
			{
				audio.PlayOneShot(changeChoice);
				
				// The arrows clamp the choice to levels 1..10.
				levelNum--;
				
				if(levelNum < 1)
				{
					levelNum = 1;
				}
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.875f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.height * 0.1f), string.Empty, mainMenuSkin.customStyles[8]))
			{
				audio.PlayOneShot(changeChoice);
				
				levelNum++;
				
				if(levelNum > 10)
				{
					levelNum = 10;
				}
			}
			
			// Levels are unlocked by an "UnlockedLevelN" key set to "TRUE"; locked ones show the
			// lock texture instead of a button.
			if(PlayerPrefs.GetString("UnlockedLevel" + levelNum.ToString()) == "TRUE")
			{			
				// Levels 1..10 use custom styles 10..19.
				if(GUI.Button(missionRect, string.Empty, mainMenuSkin.customStyles[levelNum + 9]))
				{
					audio.PlayOneShot(click);
					
					play = false;
					loading = true;
					
					// Requires an "AdCallerObject" in the scene; the banner is removed before the
					// scene switch.
					GameObject.Find("AdCallerObject").GetComponent<AdCallerScript>().destroyBanner();
					
					// Build scene index is the level plus one, so level 1 loads scene 2.
					Application.LoadLevel(levelNum + 1);
				}
			}
			else
			{
				GUI.DrawTexture(missionRect, lockTex);
			}
		}
		
		if(settings)
		{
			GUI.color = new Color(1f, 1f, 1f, val);
			
			if(PlayerPrefs.GetString("Music") == "TRUE")
			{
				// At val 0 the button has zero size; at val 1 it is 0.09 by 0.14 of the screen,
				// centered 0.0125 of the width right of the anchor and 0.25 of the height above
				// it.
				if(GUI.Button(new Rect(settingsRectCenter.x - Screen.width * 0.045f + Screen.width * 0.0125f * val, settingsRectCenter.y - Screen.height * 0.07f - Screen.height * 0.25f * val, Screen.width * 0.09f * val, Screen.height * 0.14f * val), string.Empty, mainMenuSkin.customStyles[4]))
				{
					audio.PlayOneShot(click);
					PlayerPrefs.SetString("Music", "FALSE");
					// The new pref is applied at once as well as stored, so Start restores it on
					// the next visit.
					audio.Stop();
				}
			}
			else
			{
				if(GUI.Button(new Rect(settingsRectCenter.x - Screen.width * 0.045f + Screen.width * 0.0125f * val, settingsRectCenter.y - Screen.height * 0.07f - Screen.height * 0.25f * val, Screen.width * 0.09f * val, Screen.height * 0.14f * val), string.Empty, mainMenuSkin.customStyles[5]))
				{
					audio.PlayOneShot(click);
					PlayerPrefs.SetString("Music", "TRUE");
					audio.Play();
				}
			}
			
			if(PlayerPrefs.GetString("Sound") == "TRUE")
			{
				// Same growth as the music button, but it ends 0.125 of the width left and 0.15 of
				// the height above the anchor.
				if(GUI.Button(new Rect(settingsRectCenter.x - Screen.width * 0.045f - Screen.width * 0.125f * val, settingsRectCenter.y - Screen.height * 0.07f - Screen.height * 0.15f * val, Screen.width * 0.09f * val, Screen.height * 0.14f * val), string.Empty, mainMenuSkin.customStyles[6]))
				{
					audio.PlayOneShot(click);
					PlayerPrefs.SetString("Sound", "FALSE");
					// Listener volume silences everything, music included.
					AudioListener.volume = 0.0f;
				}
			}
			else
			{
				if(GUI.Button(new Rect(settingsRectCenter.x - Screen.width * 0.045f - Screen.width * 0.125f * val, settingsRectCenter.y - Screen.height * 0.07f - Screen.height * 0.15f * val, Screen.width * 0.09f * val, Screen.height * 0.14f * val), string.Empty, mainMenuSkin.customStyles[7]))
				{
					audio.PlayOneShot(click);
					PlayerPrefs.SetString("Sound", "TRUE");
					AudioListener.volume = 1.0f;
				}
			}
		}
		
		if(exit == true)
		{
			// The exit prompt is drawn over the home background, which is not drawn while exit is
			// set.
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), screenBG);
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), exitBG);
			
			if(GUI.Button(new Rect(Screen.width * 0.28f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.08f), string.Empty, mainMenuSkin.customStyles[20]))
			{
				audio.PlayOneShot(click);
				Application.Quit();
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.53f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.08f), string.Empty, mainMenuSkin.customStyles[21]))
			{
				audio.PlayOneShot(back);
				exit = false;
				
				LBA.mainScreen = true;
			}
		}
		
		if(loading)
		{
			// Stays up until LoadLevel replaces the scene.
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), screenBG3);
			GUI.DrawTexture(new Rect(0, Screen.height * 0.8f, Screen.width, Screen.height * 0.05f), loadingTex);
		}
	}
}
