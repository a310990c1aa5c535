using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part: a 1280x720 screen, the build's scenes (0 the tap screen, 1 the main menu, 2 to
/// 11 levels 1 to 10), and typed commands, each followed by the screen.
/// </summary>
public static class Program
{
	static void Main ()
	{
		Console.WriteLine(Begin());
		string line;
		
		while(!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine(Do(line));
		}
	}
	
	/// <summary>
	/// Loads scene 0 and runs one frame.
	/// </summary>
	public static string Begin ()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Engine.Start(Scene);
		Engine.Frame(KeyCode.None, null);
		return Shown();
	}
	
	public static string Do (string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		
		if(words.Length == 2 && words[0] == "click")
		{
			var button = GUI.drawn.LastOrDefault(d => d.what == "button " + words[1]);
			
			if(button.what == null)
			{
				return "no button " + words[1];
			}
			
			Engine.Frame(KeyCode.Mouse0, new Vector2(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2));
		}
		else if(words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out KeyCode key))
		{
			Engine.Frame(key, null);
		}
		else if(words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
		{
			for(int i = 0; i < Math.Round(seconds * 30) && !Engine.quit; i++)
			{
				Engine.Frame(KeyCode.None, null);
			}
		}
		else
		{
			return "commands: click NAME, key NAME (" + string.Join(", ", Enum.GetNames<KeyCode>().Skip(1)) + "), wait SECONDS";
		}
		
		return Shown();
	}
	
	/// <summary>
	/// Each enabled camera with its position, then what GUI drew.
	/// </summary>
	static string Shown ()
	{
		var lines = new List<string>();
		
		foreach(GameObject o in Engine.objects)
		{
			if(o.GetComponent<Camera>() is Camera c && c.enabled)
			{
				lines.Add("camera " + o.name + " at " + o.transform.position);
			}
		}
		
		// A lower depth is drawn on top, so later.
		lines.AddRange(GUI.drawn.OrderByDescending(d => d.depth).Select(d => d.alpha < 1 ? d.what + " alpha " + d.alpha.ToString("0.00") : d.what));
		return string.Join("\n", lines) + "\n--";
	}
	
	/// <summary>
	/// Makes scene index of the build, as its scene file would.
	/// </summary>
	public static void Scene (int index)
	{
		if(index == 0)
		{
			new GameObject("GAv3").AddComponent<GoogleAnalyticsV3>();
			
			GameObject tap = new GameObject("TapScreen");
			tap.AddComponent<AudioSource>();
			Fill(tap.AddComponent<TapToContinue>(), new GUISkin());
		}
		else if(index == 1)
		{
			// One skin for both menu scripts, its custom styles named for what they do.
			GUISkin skin = new GUISkin();
			skin.customStyles = "play settings moreApps back musicOn musicOff soundOn soundOff next previous level1 level2 level3 level4 level5 level6 level7 level8 level9 level10 exitYes exitNo leaderboard achievements".Split(' ').Select(s => new GUIStyle { name = s }).ToArray();
			
			GameObject menu = new GameObject("MainMenu");
			menu.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
			Fill(menu.AddComponent<LeaderboardAchievement>(), skin);
			Fill(menu.AddComponent<MainMenuScript>(), skin);
			
			new GameObject("AdCallerObject").AddComponent<AdCallerScript>();
		}
		else
		{
			Transform[] nodes = { Node("startPos", 0, 30, -60), Node("node1", 20, 20, -40), Node("node2", -10, 10, -20), Node("endPos", 0, 5, 0) };
			
			Camera gameCam = new GameObject("GameCam").AddComponent<Camera>();
			gameCam.enabled = false;
			gameCam.transform.position = nodes[3].position;
			
			GameObject intro = new GameObject("IntroCam");
			intro.transform.position = nodes[0].position;
			intro.AddComponent<Camera>();
			SplineController spline = intro.AddComponent<SplineController>();
			spline.nodes = nodes;
			spline.duration = 3;
			intro.AddComponent<SplineInterpolator>();
			StartCamCtrl ctrl = intro.AddComponent<StartCamCtrl>();
			ctrl.startPos = nodes[0];
			ctrl.endPos = nodes[3];
			ctrl.gameCam = gameCam;
		}
	}
	
	static Transform Node (string name, float x, float y, float z)
	{
		Transform node = new GameObject(name).transform;
		node.position = new Vector3(x, y, z);
		return node;
	}
	
	/// <summary>
	/// Gives each public texture and clip field a blank placeholder named for it, each skin field the
	/// skin, and each string field (the service ids) its own name.
	/// </summary>
	static void Fill (MonoBehaviour script, GUISkin skin)
	{
		foreach(var f in script.GetType().GetFields())
		{
			if(f.FieldType == typeof(Texture2D) || f.FieldType == typeof(AudioClip))
			{
				var placeholder = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
				placeholder.name = f.Name;
				f.SetValue(script, placeholder);
			}
			else if(f.FieldType == typeof(GUISkin))
			{
				f.SetValue(script, skin);
			}
			else if(f.FieldType == typeof(string))
			{
				f.SetValue(script, f.Name);
			}
		}
	}
}
