// Stand-in for the Unity engine: application, time, screen, input, PlayerPrefs, debug and device services.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android }
	public enum ThreadPriority { BelowNormal, High }
	public enum KeyCode { Escape, Home }
	public enum DeviceOrientation { LandscapeLeft, LandscapeRight }
	public enum ScreenOrientation { LandscapeLeft, LandscapeRight }
	public enum FullScreenMovieControlMode { CancelOnInput }
	public enum FullScreenMovieScalingMode { AspectFit }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Application
	{
		/// <summary>
		/// Stays iPhone player unless a script assigns it, while Unity's read-only value reports
		/// the running platform.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
		public static int loadedLevel { get; internal set; }

		// Loads happen at the end of the frame.
		public static void LoadLevel(int index) { Engine.RequestLevel(index); }
		/// <summary>
		/// Returns nothing here, while Unity returns an AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync(int index) { Engine.RequestLevel(index); }
		public static void LoadLevelAsync(string name) { Engine.RequestLevel(name); }
		public static void OpenURL(string url) { Engine.Print("url " + url); }
		public static void Quit() { Engine.Print("quit"); Engine.quit = true; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		// A frame lasts 1/targetFrameRate seconds, 1/50 until a script sets it.
		public static float frameTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 50); } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 320 unless assigned, while Unity's read-only values report the real
		/// screen.
		/// </summary>
		public static int width = 480, height = 320;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation;
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		// No joystick or keyboard axes on this touch device.
		public static float GetAxis(string axisName) { return 0; }
	}

	public static class iPhoneKeyboard
	{
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeRight, autorotateToLandscapeLeft;
	}

	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Engine.Print("movie " + path);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		/// <summary>
		/// Draws nothing, while Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	// Kept in memory; the host loads them from a file and saves them back.
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }

		public static IEnumerable<string> Lines
		{
			get { return values.Select(kv => kv.Key + "\t" + kv.Value.GetType().Name + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)); }
		}

		public static void Load(string path)
		{
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
				values[f[0]] = f[1] == "Int32" ? int.Parse(f[2], CultureInfo.InvariantCulture)
					: f[1] == "Single" ? (object)float.Parse(f[2], CultureInfo.InvariantCulture) : f[2];
		}

		public static void Save(string path) { File.WriteAllLines(path, Lines); }
	}
}
