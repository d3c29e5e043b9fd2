// Stand-in for UnityEngine's Application, Time, Screen and Debug (not the real engine): a phone of 960 x 640 at 60 frames a second.
using System;
using System.IO;
using Headless;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		internal static string level = "";
		public static string loadedLevelName => level;
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate = -1;

		/// <summary>The folder named by PERSISTENT_DATA_PATH, else "data" under the current folder; created if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				var p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				p = string.IsNullOrEmpty(p) ? Path.GetFullPath("data") : p;
				Directory.CreateDirectory(p);
				return p;
			}
		}
		/// <summary>Replaces the scene at the end of the current frame.</summary>
		public static void LoadLevel(string name) => Engine.load = name;
		/// <summary>Loads in the background: the current scene runs on until Engine.AsyncLoadTime has passed.</summary>
		public static void LoadLevelAsync(string name) => Engine.LoadAsync(name);
		public static void OpenURL(string url) => Engine.Print("url " + url);
	}

	public static class Time
	{
		public const float FrameLength = 1f / 60;
		public static float timeScale = 1;
		public static float deltaTime => FrameLength * timeScale;
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width => 960;
		public static int height => 640;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print("log " + message);
		public static void LogError(object message) => Log(message);
	}
}
