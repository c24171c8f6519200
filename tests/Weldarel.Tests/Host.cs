using System;
using System.IO;
using System.Runtime.CompilerServices;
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
		server = new GameServer.Server(resources());
		server.Start(0);
		commands = new Commands(output);
		start();
	}

	/// <summary>
	/// The game started again on LoginScene with the same PlayerPrefs folder and server.
	/// </summary>
	public void restart()
	{
		start();
	}

	// What a fresh start of the game does: engine, models and the statics the scripts keep, then LoginScene.
	void start()
	{
		Engine.Init(resources(), prefs);
		GGMethod.instance = null;
		UserModel.recreateModel();
		CooldownModel.recreateModel();
		// the next StoryScene is the story's first visit
		typeof(StoryScene).GetField("firstTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
		// and the battlefield opens on its first tab, the kung-fu and nation-war panels on their first
		typeof(ChienTruongScene).GetField("currentIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
		VoCongPanel.currentMode = QuocChienScene.currentType = 0;
		// and the audio device starts with nothing muted
		foreach (string muted in new[] { "musicMuted", "sfxMuted" }) {
			typeof(SoundManager).GetField(muted, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		}
		GGMethod.getInstance().SERVER_LOGIN = server.url;
		Engine.LoadScene("LoginScene");
		commands.frame();
		until(() => idle());
	}

	/// <summary>
	/// In BattleScene at 4x speed until the battle has played to its end and left for backScene.
	/// </summary>
	public void watch(string backScene)
	{
		Assert.True(scene("BattleScene"));
		run("click ButtonSpeed", "click ButtonSpeed");
		Assert.True(until(() => Application.loadedLevelName == backScene, 30));
		run("wait 0.2");
	}

	/// <summary>
	/// An account on the server that has passed the story with hero 13.
	/// </summary>
	public GameServer.Account account(string username, string password, string screenname)
	{
		GameServer.Account acc = server.state.addAccount(username, password);
		acc.screenname = screenname;
		acc.firstHeroId = 13;
		acc.heroes.Add(new GameServer.Hero { heroId = 13, slot = 1 });
		return acc;
	}

	/// <summary>
	/// Logs in on LoginScene (making the account when the server has none) and enters HomeScene.
	/// </summary>
	public void enter(string username, string password)
	{
		if (server.state.getAccount(username) == null) {
			account(username, password, "Người chơi " + username);
		}
		run("type username " + username, "type password " + password, "call Script LoginScene.onLoginClick", "call Script LoginScene.onEnterClick");
		Assert.True(scene("HomeScene"));
	}

	// Weldarel/Resources of the checkout this file is in, wherever the build output goes.
	static string resources([CallerFilePath] string here = "")
	{
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "../../Weldarel/Resources"));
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
