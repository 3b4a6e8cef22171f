// Stand-in for the Unity engine: time, the application, saved settings, the log and editor drawing.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		/// <summary>
		/// In this stub, deltaTime is a fixed 0.02 seconds times timeScale, unlike Unity, where it
		/// is the measured length of the last frame.
		/// </summary>
		public static float deltaTime
		{
			get { return SceneManager.frameLength * timeScale; }
		}
	}

	public static class Application
	{
		public static int loadedLevel
		{
			get { return SceneManager.current; }
		}

		public static string loadedLevelName
		{
			get { return SceneManager.scenes[SceneManager.current].name; }
		}

		public static void LoadLevel(int index)
		{
			SceneManager.pending = index;
		}

		public static void LoadLevel(string name)
		{
			SceneManager.pending = SceneManager.scenes.FindIndex(scene => scene.name == name);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return ints.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere(Vector3 center, float radius)
		{
			Console.WriteLine("Gizmos: sphere at " + center + " radius " + radius + " " + color);
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			Console.WriteLine("Gizmos: line from " + from + " to " + to + " " + color);
		}
	}
}
