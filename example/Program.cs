// The host: plays Unity's part. It builds each scene's objects through the builders in Scenes.cs,
// runs frames, and turns the commands typed on standard input into taps, swipes and keys.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "playerprefs.txt";
		for (int i = 0; i < args.Length; i++)
		{
			// A trailing --prefs with no value after it is ignored and the default file name
			// stays; any other unrecognised argument is skipped without a message.
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--offline") Engine.Offline = true;
		}
		Engine.PrefsFile = Path.GetFullPath(prefs);
		// Order matters: the builders must be registered before LoadScene(0) looks up builder 0,
		// and prefs are loaded before the scene is built, so anything read from PlayerPrefs while
		// building sees the saved values; the single Step then runs the first frame, with its
		// Start calls.
		Scenes.Register();
		Engine.LoadPrefs();
		Engine.LoadScene(0);
		Engine.Step();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			try
			{
				// A command with a missing argument, a number that does not parse or an unknown
				// key name throws, is reported below, and the loop goes on reading.
				Run(line.Trim());
			}
			catch (Exception e)
			{
				Console.WriteLine("[Host] " + e.GetType().Name + ": " + e.Message);
			}
		}
		// When input ran out before any quit, Application.Quit is still called here, so the run
		// ends as it would on the quit command.
		if (!Engine.QuitRequested) Application.Quit();
		return 0;
	}

	static void Run(string line)
	{
		// Repeated spaces collapse: "click Play  Button" gives p = [click, Play, Button], and the
		// name is rejoined as "Play Button".
		string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return;
		switch (p[0])
		{
			case "wait": Engine.Run(F(p[1])); break;
			case "click": Click(string.Join(" ", p.Skip(1))); break;
			case "swipe": Swipe(new Vector2(F(p[1]), F(p[2])), new Vector2(F(p[3]), F(p[4])), p.Length > 5 ? F(p[5]) : 0.2f); break;
			case "shoot": Shoot(string.Join(" ", p.Skip(1))); break;
			case "key": Engine.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), p[1])); Engine.Run(0.1f); break;
			// Takes the rest of the trimmed line after "type " verbatim, so inner spaces survive;
			// a bare "type" answers with an empty string.
			case "type": Engine.KeyboardAnswer(line.Length > 5 ? line.Substring(5) : ""); Engine.Run(0.1f); break;
			case "cancel": Engine.KeyboardCancel(); Engine.Run(0.1f); break;
			case "texts": Texts(); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("[Host] unknown command " + p[0]); break;
		}
	}

	/// <summary>
	/// Invariant culture, so "0.5" reads as one half whatever the machine's locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		// SceneObjects is in creation order, so LastOrDefault picks the newest match; one that a
		// camera shows wins over one that is only active.
		GameObject go = Engine.SceneObjects().LastOrDefault(o => o.name == name && o.activeInHierarchy && Engine.CameraShowing(o) != null)
			?? Engine.SceneObjects().LastOrDefault(o => o.name == name && o.activeInHierarchy);
		if (go == null) Console.WriteLine("[Host] no active object named " + name);
		return go;
	}

	static Vector2 ScreenPoint(GameObject go, Camera cam)
	{
		Vector3 world = go.transform.position;
		Vector3 s = cam.WorldToScreenPoint(world);
		return new Vector2(s.x, s.y);
	}

	static void Click(string name)
	{
		GameObject go = Find(name);
		if (go == null) return;
		Camera cam = Engine.CameraShowing(go);
		if (cam == null)
		{
			Console.WriteLine("[Host] " + name + " is not on screen");
			return;
		}
		Vector2 at = ScreenPoint(go, cam);
		Engine.PointerDown(at);
		Engine.Step(); Engine.Step();
		Engine.PointerUp(at);
		Engine.Run(0.2f);
	}

	static void Swipe(Vector2 from, Vector2 to, float seconds, float hold = 0)
	{
		// Thirty moves per second of swipe, at least two: 0.2 s gives 6 moves and the 0.3 s shot
		// 9, each in its own frame; moving to i/steps for i from 1 puts the last move exactly on
		// to.
		int steps = Math.Max(2, (int)(seconds * 30));
		Engine.PointerDown(from);
		Engine.Step();
		for (int i = 1; i <= steps; i++)
		{
			Engine.PointerMove(Vector2.Lerp(from, to, i / (float)steps));
			Engine.Step();
		}
		// Holds the finger down for hold seconds; with the default 0 no frame runs, since Run
		// rounds 0 s to 0 frames.
		Engine.Run(hold);
		Engine.PointerUp(to);
		Engine.Run(0.2f);
	}

	static void Shoot(string name)
	{
		GameObject go = Find(name);
		if (go == null) return;
		Vector2 to = ScreenPoint(go, Camera.main);
		// The level throws the ball a second after the touch, while the finger is still down.
		Swipe(new Vector2(Screen.width / 2f, 20f), to, 0.3f, 0.9f);
	}

	static void Texts()
	{
		foreach (GameObject go in Engine.SceneObjects().Where(o => o.activeInHierarchy))
		{
			TextMesh t = go.GetComponent<TextMesh>();
			// Newlines are escaped so each text stays on one output line; a null text prints as
			// empty.
			if (t != null) Console.WriteLine("[Text] " + go.name + ": " + (t.text ?? "").Replace("\n", "\\n"));
		}
	}
}
