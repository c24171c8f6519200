using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Typed commands in place of touches, one a line: show [PATH], click PATH,
/// call PATH Component.method [ARG], type PATH TEXT, back, wait SECONDS, scene, quit.
/// Each command is followed by one frame.
/// </summary>
public class Commands
{
	public TextWriter output;
	public bool quit = false;

	public Commands(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>
	/// One frame, then a sleep that keeps about 30 frames a second.
	/// </summary>
	public void frame()
	{
		Engine.Frame();
		quit = quit || Engine.quit;
		Thread.Sleep(33);
	}

	public void wait(float seconds)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		do {
			frame();
		} while (DateTime.Now < end && !quit);
	}

	public void run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) {
			return;
		}
		string rest = string.Join(" ", words, 1, words.Length - 1);
		int next;
		GameObject go;
		switch (words[0]) {
		case "show":
			if (rest.Length == 0) {
				foreach (GameObject root in Engine.roots()) {
					show(root, 0);
				}
			} else if ((go = find(rest)) != null) {
				show(go, 0);
			}
			break;
		case "click":
			if ((go = find(rest)) != null) {
				go.SendMessage("OnClick");
				go.SendMessage("OnMouseDown");
			}
			break;
		case "call":
			go = find(words, out next, true);
			if (go != null) {
				call(go, words[next], next + 1 < words.Length ? string.Join(" ", words, next + 1, words.Length - next - 1) : null);
			}
			break;
		case "type":
			go = find(words, out next, false);
			if (go != null && go.GetComponent<UIInput>() == null) {
				output.WriteLine("error: no UIInput on " + go.name);
			} else if (go != null) {
				go.GetComponent<UIInput>().value = string.Join(" ", words, next, words.Length - next);
			}
			break;
		case "back":
			Engine.PressBack();
			break;
		case "wait":
			wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
			return;
		case "scene":
			output.WriteLine(Application.loadedLevelName);
			break;
		case "quit":
			quit = true;
			return;
		default:
			output.WriteLine("error: unknown command " + words[0]);
			break;
		}
		frame();
	}

	GameObject find(string path)
	{
		GameObject go = child(path);
		if (go == null) {
			output.WriteLine("error: no object " + path);
		}
		return go;
	}

	/// <summary>
	/// GameObject.Find, or for PATH/#N the N-th child (from 0) of PATH: rows of one prefab share a name.
	/// </summary>
	static GameObject child(string path)
	{
		int n, at = path.LastIndexOf("/#");
		if (at < 0 || !int.TryParse(path.Substring(at + 2), out n)) {
			return GameObject.Find(path);
		}
		GameObject parent = GameObject.Find(path.Substring(0, at));
		return parent != null && n >= 0 && n < parent.transform.childCount ? parent.transform.GetChild(n).gameObject : null;
	}

	/// <summary>
	/// A path may hold spaces ("UI Root/Camera"): the longest run of words after the command that
	/// names an object is the path (for call, one followed by a Component.method word).
	/// </summary>
	GameObject find(string[] words, out int next, bool method)
	{
		for (next = words.Length - (method ? 1 : 0); next > 1; next--) {
			GameObject go = child(string.Join(" ", words, 1, next - 1));
			if (go != null && (!method || words[next].Contains("."))) {
				return go;
			}
		}
		output.WriteLine("error: no object in " + string.Join(" ", words));
		return null;
	}

	/// <summary>
	/// Calls a method of a component, public or not (animation events and inspector entries reach
	/// both), with no argument or one int, string or object (by its path: where a dragged card
	/// drops, SortCard.OnDragDropRelease).
	/// </summary>
	void call(GameObject go, string name, string arg)
	{
		string[] part = name.Split('.');
		foreach (Component c in go.GetComponents<Component>()) {
			if (c.GetType().Name != part[0]) {
				continue;
			}
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				ParameterInfo[] p = m.GetParameters();
				if (m.Name != part[1] || p.Length != (arg == null ? 0 : 1)) {
					continue;
				}
				if (p.Length == 0) {
					m.Invoke(c, null);
				} else {
					m.Invoke(c, new object[] { p[0].ParameterType == typeof(int) ? int.Parse(arg) : p[0].ParameterType == typeof(GameObject) ? GameObject.Find(arg) : arg });
				}
				return;
			}
			output.WriteLine("error: no method " + name);
			return;
		}
		output.WriteLine("error: no component " + part[0] + " on " + go.name);
	}

	/// <summary>
	/// The active objects under go as an indented tree: name, then each component with the text,
	/// value or sprite it shows.
	/// </summary>
	void show(GameObject go, int depth)
	{
		if (!go.activeSelf) {
			return;
		}
		StringBuilder line = new StringBuilder(new string('\t', depth) + go.name);
		foreach (Component c in go.GetComponents<Component>()) {
			if (c is Transform) {
				continue;
			}
			line.Append(" [" + c.GetType().Name);
			if (c is UILabel) {
				line.Append(" \"" + ((UILabel)c).text + "\"");
			} else if (c is UIInput) {
				line.Append(" \"" + ((UIInput)c).value + "\"");
			} else if (c is UIToggle) {
				line.Append(" " + ((UIToggle)c).value);
			} else if (c is UIProgressBar) {
				line.Append(" " + ((UIProgressBar)c).value);
			} else if (c is UISprite) {
				line.Append(" " + ((UISprite)c).spriteName);
			}
			line.Append("]");
		}
		output.WriteLine(line);
		foreach (Transform child in go.transform) {
			show(child.gameObject, depth + 1);
		}
	}
}
