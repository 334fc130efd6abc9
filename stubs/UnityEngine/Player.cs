// Stand-in for the Unity player's services: Time, Input (set by the host), PlayerPrefs (in memory,
// written to the host's file on Save and Quit), Application, SystemInfo, Debug (printed) and WaitForSeconds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool held, up;
		internal static KeyCode keyUp;
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && key == keyUp; }
		/// <summary>
		/// Only the name "mouse 0" is known here; every other key name gives false.
		/// </summary>
		public static bool GetKeyUp(string name) { return name == "mouse 0" && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public enum KeyCode { None, Escape }

	public enum SystemLanguage { English, Russian, German, French, Spanish, Italian, Portuguese, Ukrainian, Chinese, Japanese, Korean, Unknown }

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		// The host's file: a line a key, its type and its value, tab-separated; none, nothing is written.
		internal static string file;
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type> { { "int", typeof(int) }, { "float", typeof(float) }, { "string", typeof(string) } };
		public static void Save()
		{
			if (file == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + types.First(t => t.Value == p.Value.GetType()).Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
		internal static void Read(string path)
		{
			file = path;
			if (!File.Exists(path)) return;
			foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split(new[] { '\t' }, 3)).Where(l => l.Length == 3))
				values[line[0]] = Convert.ChangeType(line[2], types[line[1]], CultureInfo.InvariantCulture);
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit()
		{
			foreach (GameObject o in Engine.objects.ToArray())
				if (o.activeInHierarchy) Engine.Dispatch(o, "OnApplicationQuit", null);
			PlayerPrefs.Save();
			Engine.Quitted = true;
		}
		// The machine's UI language, by its English name ("Russian (Russia)" gives Russian).
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				return Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
			}
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			// Taken here from the machine's name, so machines sharing a name share it; Unity gives
			// the device's own identifier.
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }
	public class Material : Object { }
	public class Texture : Object { }
	public class GUISkin : Object { }

	// No editor here: nothing is drawn.
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}

namespace UnityEngine.UI
{
	// Stand-in for the UI namespace that some scripts import and none use.
	static class Namespace { }
}
