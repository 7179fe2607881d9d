// Stand-in for the Unity engine's services that the game calls: time, screen, log, URLs, saved
// settings, resources and attributes. It is not Unity: the log and the URLs go to the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static int width;
		public static int height;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[Log] " + message); }
		public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
		public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Console.WriteLine("[Open URL] " + url); }
	}

	// Kept in a file beside the running program, so that the next run sees what this one saved.
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Load()
		{
			if (!File.Exists(file))
				return new Dictionary<string, int>();
			return File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
		}

		static void Save(Dictionary<string, int> prefs)
		{
			File.WriteAllLines(file, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Load().TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Load();
			prefs[key] = value;
			Save(prefs);
		}

		public static void DeleteAll() { Save(new Dictionary<string, int>()); }
	}

	public static class Resources
	{
		// An AudioClip for each WAV file in Resources/<folder> beside the running program.
		public static Object[] LoadAll(string folder)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", folder);
			if (!Directory.Exists(dir))
				return new Object[0];
			return Directory.GetFiles(dir).OrderBy(f => f).Select(f =>
			{
				byte[] wav = File.ReadAllBytes(f);
				// The data size (offset 40) over the bytes per second (offset 28) of the canonical header.
				return new AudioClip { name = Path.GetFileNameWithoutExtension(f), length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) };
			}).ToArray<Object>();
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
