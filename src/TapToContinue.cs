/*
 * Title screen with a pulsing "TAP TO CONTINUE" label; the first key or tap plays a click, loads
 * build scene 1 and shows a loading bar instead.
 */
using UnityEngine;

public class TapToContinue : MonoBehaviour {

	public Texture2D tapBG, loadingTex;
	
	public GUISkin skin;
	
	public AudioClip click;
	
	private float val;
	
	private bool positive;
	
	private bool loading;
	
	void Start () 
	{
		if(GoogleAnalyticsV3.instance)
		{
			GoogleAnalyticsV3.instance.LogScreen("TapScreen");
			
			GoogleAnalyticsV3.instance.StartSession();
		}
		
		if(PlayerPrefs.GetString("Sound") == "FALSE")
		{
			AudioListener.volume = 0.0f;
		}
		else
		{
			AudioListener.volume = 1.0f;
		}
		
		loading = false;
		
		val = 1.0f;
		
		positive = false;
		
		skin.label.fontSize = Screen.width * 30 / 1000;
	}

	void Update () 
	{
		// Once loading is set, later taps are ignored while the scene loads.
		if(Input.anyKeyDown && !loading)
		{
			audio.PlayOneShot(click);
			Application.LoadLevel(1);
			
			loading = true;
		}
		
		if(positive)
		{
			// val ping-pongs: each Lerp aims past the bound (1.2 or -0.2) so it crosses it, then
			// the direction flips; 2% per frame gives a slow pulse.
			val = Mathf.Lerp(val, 1.2f, 0.02f);
			
			if(val >= 1)
			{
				positive = false;
			}
		}
		else
		{
			val = Mathf.Lerp(val, -0.2f, 0.02f);
			
			if(val <= 0)
			{
				positive = true;
			}
		}
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), tapBG);
		
		if(loading)
		{
			GUI.DrawTexture(new Rect(0, Screen.height * 0.8f, Screen.width, Screen.height * 0.05f), loadingTex);
		}
		else
		{
			GUI.color = new Color(1f, 1f, 1f, val);
			GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.75f, Screen.width * 0.6f, Screen.height * 0.3f), "TAP TO CONTINUE", skin.label);
		}
	}
}
