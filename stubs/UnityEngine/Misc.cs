// Stand-in for the Unity engine (UnityEngine), written for this project from what its scripts call:
// time, screen, input, log, saved preferences, the application and its platform. Nothing here is Unity's own code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { LinuxPlayer, Android }

	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static List<Touch> touches = new List<Touch>();
		static bool mouseDown;
		static Vector3 mouse;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static Vector3 mousePosition { get { return mouse; } }

		// the host's part: a finger or the mouse held at a screen point, and their release
		public static void SetTouch(float x, float y, TouchPhase phase)
		{
			touches.Clear();
			touches.Add(new Touch { position = new Vector2(x, y), phase = phase });
		}
		public static void SetMouse(float x, float y)
		{
			mouse = new Vector3(x, y, 0);
			mouseDown = true;
		}
		public static void Release()
		{
			touches.Clear();
			mouseDown = false;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	// kept in a plain key=value file, so that progress outlives the program
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		static string path;

		internal static void Open(string file)
		{
			path = file;
			ints.Clear();
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('='), v;
				if (eq > 0 && int.TryParse(line.Substring(eq + 1), out v))
					ints[line.Substring(0, eq)] = v;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return ints.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
			if (path == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in ints)
				lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }

		// a desktop player, or Android when the environment variable UNITY_PLATFORM says so
		public static RuntimePlatform platform
		{
			get { return Environment.GetEnvironmentVariable("UNITY_PLATFORM") == "Android" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer; }
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}

		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.LoadLevelAsync(levelName); }
	}

	// there is no Java side here: as on a device without it, the bridge cannot be made
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className)
		{
			throw new Exception("AndroidJavaException: java.lang.ClassNotFoundException: " + className);
		}
		public void CallStatic(string methodName, params object[] args) { throw new Exception("AndroidJavaException: no Java side for " + methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { throw new Exception("AndroidJavaException: no Java side for " + methodName); }
		public T GetStatic<T>(string fieldName) { throw new Exception("AndroidJavaException: no Java side for " + fieldName); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
