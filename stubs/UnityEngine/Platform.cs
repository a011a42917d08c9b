// Stand-in for Unity's engine (UnityEngine), not Unity's code: time, screen, input, device and
// storage services as the game scripts call them. Player.cs is the host that drives them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }
	}

	public enum ScreenOrientation
	{
		AutoRotation,
		LandscapeLeft,
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;

		public static int height { get; private set; } = 1080;

		public static ScreenOrientation orientation { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum SystemLanguage
	{
		Unknown,
		English,
		Turkish,
		German,
		French,
		Spanish,
		Portuguese,
		Russian,
	}

	public static class Application
	{
		private static readonly Dictionary<string, SystemLanguage> sLanguages = new Dictionary<string, SystemLanguage>
		{
			{ "en", SystemLanguage.English }, { "tr", SystemLanguage.Turkish }, { "de", SystemLanguage.German },
			{ "fr", SystemLanguage.French }, { "es", SystemLanguage.Spanish }, { "pt", SystemLanguage.Portuguese },
			{ "ru", SystemLanguage.Russian },
		};

		/// <summary>The device's language, from LANG (tr_TR.UTF-8 is Turkish).</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
				SystemLanguage language;
				return sLanguages.TryGetValue(lang.Length < 2 ? lang : lang.Substring(0, 2), out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void OpenURL(string url)
		{
			Player.OpenedUrl = url;
			Console.WriteLine("Application.OpenURL: " + url);
		}

		/// <summary>Says so and tells the host; the process goes on.</summary>
		public static void Quit()
		{
			Player.HasQuit = true;
			Console.WriteLine("Application.Quit");
		}
	}

	public enum KeyCode
	{
		Escape,
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return sDown.Contains(key);
		}
	}

	/// <summary>Named by the scripts' using alias; they log nothing.</summary>
	public static class Debug
	{
	}

	/// <summary>
	/// Kept as key=value lines in PlayerPrefs.txt in the working folder, written at each Set, so the
	/// next launch from that folder sees them.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return Read().TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string value;
			return Read().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Write(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Write(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void DeleteAll()
		{
			File.Delete(FileName);
		}

		private static Dictionary<string, string> Read()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			if (File.Exists(FileName))
			{
				foreach (string line in File.ReadAllLines(FileName))
				{
					int split = line.IndexOf('=');
					values[line.Substring(0, split)] = line.Substring(split + 1);
				}
			}
			return values;
		}

		private static void Write(string key, string value)
		{
			Dictionary<string, string> values = Read();
			values[key] = value;
			File.WriteAllLines(FileName, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>Loading a scene only makes it the active one: scenes are the host's to build.</summary>
	public static class SceneManager
	{
		internal static string sActiveScene = string.Empty;

		public static void LoadScene(string sceneName)
		{
			sActiveScene = sceneName;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = sActiveScene };
		}
	}
}
