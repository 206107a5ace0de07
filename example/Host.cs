// The start: a console host that does the engine's part. It registers the scenes, loads MainMenu,
// runs frames (30 a second of game time) and takes typed commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public const string Help = "commands: tap OBJECT METHOD [ARG], set OBJECT TEXT, click X Y, hold X Y SECONDS, wait SECONDS, show OBJECT, prefs, load SCENE, quit";

	public static void Main ()
	{
		PlayerPrefs.Load ("playerprefs.txt");
		Scenes.Register ();
		Console.WriteLine (Help);
		Do ("load MainMenu");
		string line;
		while ((line = Console.ReadLine ()) != null && Do (line)) { }
		PlayerPrefs.Save ();
	}

	/// <summary>Runs one typed command; false once it is quit.</summary>
	public static bool Do (string line)
	{
		string[] w = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.Length == 0 ? "" : w [0]) {
			case "tap": Tap (w [1], w [2], w.Length > 3 ? string.Join (" ", w.Skip (3)) : null); Frames (1); break;
			case "set": Engine.Find (w [1], false).GetComponent<InputField> ().text = string.Join (" ", w.Skip (2)); Frames (1); break;
			case "click": Mouse (w [1], w [2], 1); break;
			case "hold": Mouse (w [1], w [2], Count (w [3])); break;
			case "wait": Frames (Count (w [1])); break;
			case "show": Show (string.Join (" ", w.Skip (1))); break;
			case "prefs": foreach (var p in PlayerPrefs.values) Console.WriteLine (p.Key + " = " + p.Value); break;
			case "load": Application.LoadLevel (w [1]); Frames (2); break;
			case "quit": return false;
			default: Console.WriteLine (Help); break;
			}
		} catch (Exception e) {
			Console.WriteLine ("? " + line + ": " + e.Message);
		}
		return true;
	}

	static int Count (string seconds) { return (int)Math.Round (float.Parse (seconds, CultureInfo.InvariantCulture) * 30); }

	static void Frames (int count)
	{
		for (int i = 0; i < count; i++) {
			int scene = Engine.sceneIndex;
			Engine.Frame ();
			if (scene != Engine.sceneIndex) Console.WriteLine ("scene " + Engine.scenes [Engine.sceneIndex].name);
		}
	}

	/// <summary>The mouse pressed at X Y for the first frame and held there for the rest.</summary>
	static void Mouse (string x, string y, int frames)
	{
		Engine.mousePosition = new Vector3 (float.Parse (x, CultureInfo.InvariantCulture), float.Parse (y, CultureInfo.InvariantCulture), 0);
		Engine.mouseHeld = Engine.mouseDown = true;
		Frames (1);
		Engine.mouseDown = false;
		Frames (frames - 1);
		Engine.mouseHeld = false;
	}

	/// <summary>What a UI button's click does: the method on the object, with a number, an object or a text.</summary>
	static void Tap (string name, string method, string arg)
	{
		GameObject target = Engine.Find (name, false);
		object value = arg;
		if (int.TryParse (arg, out int number)) value = number;
		else if (arg != null && Engine.Find (arg, false)) value = Engine.Find (arg, false);
		Button button = (value as GameObject)?.GetComponent<Button> ();
		if (!target) Console.WriteLine ("no object " + name);
		else if (button && !button.enabled) Console.WriteLine (arg + " is locked");
		else target.SendMessage (method, value);
	}

	static void Show (string name)
	{
		GameObject go = Engine.Find (name, false);
		if (!go) {
			Console.WriteLine ("no object " + name);
			return;
		}
		string text = go.GetComponent<Text> ()?.text ?? go.GetComponent<TextMesh> ()?.text ?? go.GetComponent<InputField> ()?.text;
		Console.WriteLine (go.name + ": " + (text == null ? "" : "\"" + text + "\" ") + "at " + go.transform.position + (go.activeInHierarchy ? "" : " (inactive)"));
	}
}
