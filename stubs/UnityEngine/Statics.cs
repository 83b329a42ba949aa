// Stand-in for the Unity engine's static services and small types: Debug, PlayerPrefs (file-backed), Random (Unity's
// rules), Screen, SystemInfo, the RuntimePlatform/ScreenOrientation/SystemLanguage enums and the SerializeField attribute.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + (message ?? "Null"));
		public static void LogError(object message) => Console.WriteLine("Error: " + (message ?? "Null"));
		public static void LogException(Exception exception) => Engine.Report(exception);
	}

	// Values live in a text file (path from env PLAYERPREFS_FILE, default "playerprefs.save"), written on every change:
	// one entry a line, "type<TAB>key<TAB>value", with backslash escapes so that any characters survive.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;
		static string s_Path;

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				if (string.IsNullOrEmpty(s_Path)) s_Path = "playerprefs.save";
				s_Values = new Dictionary<string, object>();
				if (File.Exists(s_Path))
					foreach (string line in File.ReadAllLines(s_Path, Encoding.UTF8))
					{
						string[] parts = line.Split('\t');
						if (parts.Length != 3) continue;
						string key = Unescape(parts[1]), value = Unescape(parts[2]);
						switch (parts[0])
						{
							case "i": if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) s_Values[key] = i; break;
							case "f": if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) s_Values[key] = f; break;
							case "s": s_Values[key] = value; break;
						}
					}
				return s_Values;
			}
		}

		internal static void Reload() => s_Values = null;

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		/// <summary>
		/// Each setter and delete writes the whole file at once, whereas Unity keeps changes in
		/// memory until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var pair in Values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture)
					: Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(s_Path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			string temp = s_Path + ".tmp";
			File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
			File.Move(temp, s_Path, true);
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}

	public static class Random
	{
		static int s_Seed = Environment.TickCount;
		static System.Random s_Random = new System.Random(s_Seed);

		/// <summary>
		/// A given seed repeats its sequence here, but the numbers are not the ones Unity gives for
		/// the same seed.
		/// </summary>
		public static int seed { get => s_Seed; set { s_Seed = value; s_Random = new System.Random(value); } }
		// [0, 1], both ends included, as Unity's.
		public static float value => s_Random.Next(0, 16777217) / 16777216f;
		// The maximum is excluded; min when max <= min.
		public static int Range(int min, int max) => max <= min ? min : s_Random.Next(min, max);
		// The maximum is included.
		public static float Range(float min, float max) => min + (max - min) * value;
		public static Vector2 insideUnitCircle
		{
			get { float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
		}
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	// A 640x960 portrait phone; width and height swap when the host turns it to landscape.
	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		/// <summary>
		/// The autorotate flags are only stored here and nothing reads them, whereas Unity uses
		/// them when the orientation is AutoRotation.
		/// </summary>
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		static bool Landscape => orientation == ScreenOrientation.LandscapeLeft || orientation == ScreenOrientation.LandscapeRight;
		public static int width => Landscape ? 960 : 640;
		public static int height => Landscape ? 640 : 960;
		/// <summary>
		/// The dpi is a fixed value here; Unity reports the display's own value.
		/// </summary>
		public static float dpi => 320f;
	}

	public static class SystemInfo
	{
		static string s_Id;
		// A stable id derived from the machine name.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_Id != null) return s_Id;
				byte[] hash = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes("device:" + Environment.MachineName));
				return s_Id = Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
		public static int processorCount => Environment.ProcessorCount;
		/// <summary>
		/// The model and operating system are fixed strings here, whereas Unity reports the actual
		/// device's model and OS version.
		/// </summary>
		public static string deviceModel => "Stand-in Android phone";
		public static string operatingSystem => "Android OS";
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13,
		WP8Player = 20,
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, Unknown, Hungarian = 18,
	}

	// No AttributeUsage restriction: the game puts it on a method too.
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
