// Stand-in for the Unity engine: input, logging, saved settings, the data folder and JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Input
	{
		/// <summary>
		/// Where the pointer is on the screen; the start sets it for a tap or a drag.
		/// </summary>
		public static Vector3 mousePosition;
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// A folder that stays between launches; PERSISTENT_DATA_PATH points it elsewhere.
		/// </summary>
		public static string persistentDataPath {
			get {
				var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) {
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "block-puzzle");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	/// <summary>
	/// Settings kept as key=value lines in a file under persistentDataPath.
	/// </summary>
	public static class PlayerPrefs
	{
		static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		static Dictionary<string, string> Read()
		{
			if (!File.Exists(FilePath)) {
				return new Dictionary<string, string>();
			}
			return File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			int result;
			return Read().TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			var prefs = Read();
			prefs[key] = value.ToString();
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>
	/// Public fields to JSON and back.
	/// </summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		public static T FromJson<T>(string json)
		{
			try {
				return JsonSerializer.Deserialize<T>(json, options);
			} catch (JsonException e) {
				throw new ArgumentException(e.Message, e);
			}
		}
	}
}
