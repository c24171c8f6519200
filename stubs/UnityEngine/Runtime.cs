// Engine stand-in: time, logging, input, screen, device, player prefs, application, resources and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Time
	{
		internal static System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && Engine.backNow; }
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static int sleepTimeout { get; set; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
		public static string deviceUniqueIdentifier
		{
			get
			{
				string f = Path.Combine(Engine.prefsDir, "device-id");
				if (!File.Exists(f)) { Directory.CreateDirectory(Engine.prefsDir); File.WriteAllText(f, Guid.NewGuid().ToString("N")); }
				return File.ReadAllText(f).Trim();
			}
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string file { get { return Path.Combine(Engine.prefsDir, "prefs.json"); } }
		static Dictionary<string, string> all()
		{
			if (prefs == null) prefs = File.Exists(file) ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
			return prefs;
		}
		internal static void reset() { prefs = null; }
		public static int GetInt(string key, int defaultValue) { string v; int i; return all().TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue; }
		public static string GetString(string key) { string v; return all().TryGetValue(key, out v) ? v : ""; }
		public static void SetInt(string key, int value) { all()[key] = value.ToString(); Save(); }
		public static void SetString(string key, string value) { all()[key] = value; Save(); }
		public static void Save() { Directory.CreateDirectory(Engine.prefsDir); File.WriteAllText(file, System.Text.Json.JsonSerializer.Serialize(all())); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL " + url); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type t = systemTypeInstance;
			if (t == typeof(Object) || t == typeof(TextAsset))
				foreach (string ext in new[] { ".json", ".txt", ".bytes" })
				{
					string f = Path.Combine(Engine.resourcesDir, path + ext);
					if (File.Exists(f)) { TextAsset a = new TextAsset(); a.name = Path.GetFileName(path); a.data = File.ReadAllBytes(f); return a; }
				}
			if (t == typeof(Object) || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = Views.template(path);
				if (t != typeof(Component) && typeof(Component).IsAssignableFrom(t)) return go.GetComponent(t) ?? go.AddComponent(t);
				return go;
			}
			Object o = (Object)Activator.CreateInstance(t, true);
			o.name = Path.GetFileName(path);
			return o;
		}
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal string method;
		internal bool done;
	}
}
