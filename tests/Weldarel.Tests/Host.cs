using System;
using System.IO;
using UnityEngine;
using weldarel.model;
using Xunit;

// The engine stand-in is static: every test class that drives it joins this collection.
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection
{
}

/// <summary>
/// The server stand-in on a free loopback port, a fresh PlayerPrefs folder and the game started
/// on LoginScene, driven by the Player's commands.
/// </summary>
public class Host : IDisposable
{
	public GameServer.Server server;
	public StringWriter output = new StringWriter();
	public Commands commands;
	string prefs = Path.Combine(Path.GetTempPath(), "weldarel-" + Guid.NewGuid().ToString("N"));

	public Host()
	{
		server = new GameServer.Server(null);
		server.Start(0);
		Engine.Init(resources(), prefs);
		GGMethod.instance = null;
		UserModel.recreateModel();
		GGMethod.getInstance().SERVER_LOGIN = server.url;
		commands = new Commands(output);
		Engine.LoadScene("LoginScene");
		until(() => idle());
	}

	static string resources()
	{
		for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent) {
			if (Directory.Exists(Path.Combine(dir.FullName, "001_weldarel/Resources"))) {
				return Path.Combine(dir.FullName, "001_weldarel/Resources");
			}
		}
		throw new DirectoryNotFoundException("001_weldarel/Resources");
	}

	public bool idle()
	{
		return !GGMethod.getInstance().isLoading;
	}

	/// <summary>
	/// Runs the commands, then frames until no request is on the way.
	/// </summary>
	public void run(params string[] lines)
	{
		foreach (string line in lines) {
			commands.run(line);
			until(() => idle());
		}
	}

	/// <summary>
	/// Runs frames until the condition holds; false when it still fails after the time given.
	/// </summary>
	public bool until(Func<bool> condition, float seconds = 10)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!condition()) {
			if (DateTime.Now > end) {
				return false;
			}
			commands.frame();
		}
		commands.frame();
		return true;
	}

	/// <summary>
	/// What the command prints (show, scene, errors).
	/// </summary>
	public string print(string line)
	{
		output.GetStringBuilder().Clear();
		commands.run(line);
		return output.ToString();
	}

	public bool scene(string name)
	{
		return until(() => Application.loadedLevelName == name);
	}

	public void Dispose()
	{
		server.Stop();
		if (Directory.Exists(prefs)) {
			Directory.Delete(prefs, true);
		}
	}
}
