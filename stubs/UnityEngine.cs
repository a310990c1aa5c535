// Stand-in for the Unity engine, which can't run here: only the members that the project calls,
// a frame loop (Engine) and a text renderer (GUI keeps what each frame drew).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>
	/// Runs the frames and scene loads that Unity's player runs.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static KeyCode key;
		internal static Vector2? click;
		public static bool quit;
		internal static int level;
		internal static Action<int> scenes;
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<(MonoBehaviour behaviour, string name, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		
		public static void Start (Action<int> buildScene)
		{
			objects.ToList().ForEach(Kill);
			scenes = buildScene;
			invokes.Clear();
			quit = false;
			level = -1;
			Time.time = 0;
			AudioListener.volume = 1;
			Social.Active = null;
			scenes(0);
		}
		
		/// <summary>
		/// Start for each newly enabled behaviour, Update, due Invokes, OnGUI, then destroys and scene loads.
		/// </summary>
		public static void Frame (KeyCode pressed, Vector2? clicked)
		{
			key = pressed;
			click = clicked;
			Time.time += Time.deltaTime;
			GUI.drawn.Clear();
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			
			foreach(MonoBehaviour b in behaviours.Where(b => b.enabled && !b.hasStarted))
			{
				b.hasStarted = true;
				Send(b, "Start");
			}
			
			foreach(MonoBehaviour b in behaviours.Where(b => b.enabled && b.hasStarted))
			{
				Send(b, "Update");
			}
			
			foreach(var i in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(i);
				
				if(i.behaviour)
				{
					Send(i.behaviour, i.name);
				}
			}
			
			foreach(MonoBehaviour b in behaviours.Where(b => b.enabled && b.hasStarted))
			{
				GUI.color = new Color(1, 1, 1, 1);
				GUI.depth = 0;
				// OnGUI is sent once per behaviour each frame here, unlike Unity, which calls it
				// once for each GUI event, several times a frame.
				Send(b, "OnGUI");
			}
			
			doomed.ForEach(Kill);
			doomed.Clear();
			
			if(level >= 0)
			{
				objects.Where(o => !o.kept).ToList().ForEach(Kill);
				scenes(level);
				level = -1;
			}
		}
		
		internal static void Send (Component c, string message)
		{
			c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
		}
		
		/// <summary>
		/// No OnDestroy message reaches the components, unlike Unity, which sends OnDestroy to each
		/// destroyed behaviour.
		/// </summary>
		static void Kill (GameObject o)
		{
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
			objects.Remove(o);
		}
	}
	
	public class Object
	{
		public string name;
		internal bool destroyed;
		
		public static implicit operator bool (Object o)
		{
			return o != null && !o.destroyed;
		}
		
		public static void Destroy (Object o)
		{
			// Only a GameObject can be passed, because a component fails the cast, unlike Unity,
			// which destroys just that component.
			Engine.doomed.Add((GameObject)o);
		}
		
		/// <summary>
		/// A component passed here fails the cast, unlike Unity, which keeps that component's
		/// GameObject across loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object o)
		{
			((GameObject)o).kept = true;
		}
	}
	
	public class GameObject : Object
	{
		public Transform transform;
		internal bool kept;
		internal List<Component> components = new List<Component>();
		
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Send(c, "Awake");
			return c;
		}
		
		public T GetComponent<T> ()
		{
			return components.OfType<T>().FirstOrDefault();
		}
		
		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name);
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject;
		
		public Transform transform { get { return gameObject.transform; } }
		
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		
		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T>();
		}
		
		/// <summary>
		/// Only the component's own object is searched, unlike Unity, which searches its children
		/// as well.
		/// </summary>
		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponent<T>();
		}
	}
	
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour
	{
		internal bool hasStarted;
		
		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Time.time + time));
		}
	}
	
	public class Transform : Component
	{
		public Vector3 position;
	}
	
	public class Camera : Behaviour
	{
	}
	
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		
		public void Play ()
		{
			Console.WriteLine(clip.name + " play");
		}
		
		public void Stop ()
		{
			Console.WriteLine(clip.name + " stop");
		}
		
		public void PlayOneShot (AudioClip oneShot)
		{
			Console.WriteLine("one shot " + oneShot.name + (AudioListener.volume == 0 ? " (muted)" : ""));
		}
	}
	
	public class AudioClip : Object
	{
	}
	
	public static class AudioListener
	{
		public static float volume = 1;
	}
	
	public class Texture2D : Object
	{
	}
	
	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle[] customStyles;
	}
	
	public class GUIStyle
	{
		public string name;
		public int fontSize;
	}
	
	/// <summary>
	/// Keeps what the frame drew, in order, with its script's depth; a button takes the frame's click
	/// when it falls inside it.
	/// </summary>
	public static class GUI
	{
		public static int depth;
		public static Color color;
		public static List<(string what, float alpha, int depth, Rect rect)> drawn = new List<(string, float, int, Rect)>();
		
		public static void DrawTexture (Rect position, Texture2D image)
		{
			drawn.Add(("texture " + image.name, color.a, depth, position));
		}
		
		public static void Label (Rect position, string text, GUIStyle style)
		{
			drawn.Add(("label " + text, color.a, depth, position));
		}
		
		public static bool Button (Rect position, string text, GUIStyle style)
		{
			drawn.Add(("button " + style.name, color.a, depth, position));
			
			// A click counts in the frame it is given and goes to the first button drawn under it,
			// unlike Unity, where a button answers when the mouse is released over it.
			if(Engine.click is Vector2 p && p.x >= position.xMin && p.x < position.xMax && p.y >= position.yMin && p.y < position.yMax)
			{
				Engine.click = null;
				return true;
			}
			
			return false;
		}
	}
	
	public struct Rect
	{
		public float x, y, width, height;
		
		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
		
		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }
	}
	
	public struct Vector2
	{
		public float x, y;
		
		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}
	
	public struct Vector3
	{
		public float x, y, z;
		
		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		
		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
		
		public static Vector3 operator * (float d, Vector3 a)
		{
			return new Vector3(d * a.x, d * a.y, d * a.z);
		}
		
		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
		
		public override string ToString ()
		{
			return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")";
		}
	}
	
	public struct Color
	{
		public float r, g, b, a;
		
		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
	
	public static class Mathf
	{
		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}
	}
	
	public static class Screen
	{
		public static int width, height;
	}
	
	public enum KeyCode
	{
		None, Space, Escape, Mouse0
	}
	
	public static class Input
	{
		public static bool anyKeyDown { get { return Engine.key != KeyCode.None; } }
		
		/// <summary>
		/// This is true only in the one frame that a key command or click gives, unlike Unity,
		/// where GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey (KeyCode key)
		{
			return key == Engine.key;
		}
	}
	
	/// <summary>
	/// Keeps each key in a plain file in the working folder, read and written on each call.
	/// </summary>
	public static class PlayerPrefs
	{
		const string file = "prefs.txt";
		
		static Dictionary<string, string> Load ()
		{
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}
		
		public static string GetString (string key)
		{
			return Load().GetValueOrDefault(key, "");
		}
		
		public static int GetInt (string key)
		{
			int.TryParse(GetString(key), out int value);
			return value;
		}
		
		public static void SetString (string key, string value)
		{
			Dictionary<string, string> prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
		
		public static void SetInt (string key, int value)
		{
			SetString(key, value.ToString());
		}
	}
	
	public static class Application
	{
		public static void LoadLevel (int index)
		{
			Console.WriteLine("load level " + index);
			Engine.level = index;
		}
		
		public static void OpenURL (string url)
		{
			Console.WriteLine("open URL " + url);
		}
		
		public static void Quit ()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}
	
	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/30 s here, unlike Unity, where deltaTime is measured for
		/// each frame.
		/// </summary>
		public static float time, deltaTime = 1 / 30f;
	}
	
	public class HideInInspector : Attribute
	{
	}
	
	/// <summary>
	/// Forwards to the active social platform, as Unity's Social does.
	/// </summary>
	public static class Social
	{
		public static ISocialPlatform Active;
		
		public static ILocalUser localUser { get { return Active.localUser; } }
		
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}
		
		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}
		
		public static void ShowAchievementsUI ()
		{
			Active.ShowAchievementsUI();
		}
		
		public static void ShowLeaderboardUI ()
		{
			Active.ShowLeaderboardUI();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ReportScore (long score, string board, Action<bool> callback);
		void ShowAchievementsUI ();
		void ShowLeaderboardUI ();
	}
	
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}
}
