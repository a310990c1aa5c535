// Stand-in for the Google Analytics plugin, which can't reach its service here: prints each hit
// it would send.
using System;
using UnityEngine;

/// <summary>
/// Sets instance in Awake and keeps its object across scene loads.
/// </summary>
public class GoogleAnalyticsV3 : MonoBehaviour {

	public static GoogleAnalyticsV3 instance;
	
	void Awake ()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	public void LogScreen (string title)
	{
		Console.WriteLine("analytics: screen " + title);
	}
	
	public void StartSession ()
	{
		Console.WriteLine("analytics: session start");
	}
	
	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value)
	{
		Console.WriteLine("analytics: event " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
	}
}
