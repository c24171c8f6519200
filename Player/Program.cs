using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: points the game at the login server, keeps PlayerPrefs in a folder, loads
/// LoginScene, then runs frames in real time and the commands typed on standard input (at the end
/// of the input it quits).
/// Settings: --server URL (default http://127.0.0.1:9000/), --prefs DIR (default ./PlayerPrefs).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string server = "http://127.0.0.1:9000/";
		string prefs = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs");
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--server") {
				server = args[i + 1].EndsWith("/") ? args[i + 1] : args[i + 1] + "/";
			} else if (args[i] == "--prefs") {
				prefs = args[i + 1];
			}
		}
		Engine.Init(findResources(), prefs);
		GGMethod.getInstance().SERVER_LOGIN = server;
		Engine.LoadScene("LoginScene");

		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		bool end = false;
		new Thread(() => {
			string line;
			while ((line = Console.In.ReadLine()) != null) {
				lines.Enqueue(line);
			}
			end = true;
		}) { IsBackground = true }.Start();

		Commands commands = new Commands(Console.Out);
		while (!commands.quit && !(end && lines.IsEmpty)) {
			string line;
			try {
				if (lines.TryDequeue(out line)) {
					Console.WriteLine("> " + line);
					commands.run(line);
				} else {
					commands.frame();
				}
			} catch (Exception e) {
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	// Weldarel/Resources above the working folder, the program's folder or the folder of this source.
	static string findResources([CallerFilePath] string here = "")
	{
		foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory, Path.GetDirectoryName(here) }) {
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent) {
				if (Directory.Exists(Path.Combine(dir.FullName, "Weldarel/Resources"))) {
					return Path.Combine(dir.FullName, "Weldarel/Resources");
				}
			}
		}
		throw new DirectoryNotFoundException("Weldarel/Resources");
	}
}
