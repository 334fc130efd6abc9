// Unity's part for the console: layer names, the scene builder, and the typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	// prefsFile: where the saves are kept between runs (none: in memory only).
	public static void Start(string level = "Main", string prefsFile = null)
	{
		Engine.Reset();
		if (prefsFile != null) Engine.PrefsFile(prefsFile);
		Engine.LayerNames[8] = "MapPart";
		Engine.LayerNames[9] = "Unit";
		Engine.LayerNames[10] = "T2DGUI";
		Engine.LayerNames[11] = "Ground";
		Engine.SceneBuilder = Scenes.Build;
		Engine.Load(level);
		Engine.Frame();
	}

	// One typed command; false once the game has quit.
	public static bool Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		int loads = Engine.Loads;
		switch (w[0])
		{
			case "press": Press(w[1]); break;
			case "click": Engine.Click(Number(w[1]), Number(w[2])); break;
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			case "send": Send(w[1], w[2], w.Length > 3 ? Argument(w[3]) : null); break;
			case "wait": Wait(Number(w[1])); break;
			case "load": Application.LoadLevel(w[1]); Engine.Frame(); break;
			case "prefs": foreach (var p in Engine.Prefs.OrderBy(p => p.Key)) Console.WriteLine(p.Key + " = " + p.Value); break;
			case "show": Console.WriteLine(Show(w[1])); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("commands: press NAME, click X Y, key KEY, send NAME MESSAGE [ARG], wait SECONDS, load LEVEL, prefs, show NAME, quit"); break;
		}
		// The game runs a frame after an input or a level load, as it would before the player looked again.
		if ((Engine.Loads != loads || "press click key send".Contains(w[0])) && !Engine.Quitted) Engine.Frame();
		return !Engine.Quitted;
	}

	public static void Press(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) Console.WriteLine("no active object " + name);
		else Engine.Press(target);
	}

	// As a UI event: the message goes during a frame, and what it starts happens at that frame's end.
	public static void Send(string name, string message, object argument = null)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) Console.WriteLine("no active object " + name);
		else target.SendMessage(message, argument);
		Engine.Frame();
	}

	public static void Key(KeyCode key) { Engine.Key(key); }

	public static void Wait(float seconds) { Engine.Wait(seconds); }

	public static string Show(string name)
	{
		GameObject o = Engine.FindAny(name);
		if (o == null) return "no object " + name;
		var text = o.GetComponent<tk2dTextMesh>();
		var sprite = o.GetComponent<tk2dSprite>();
		return name + " active=" + o.activeInHierarchy + (text != null ? " text=" + text.text + " color=" + text.color : "")
			+ (sprite != null ? " color=" + sprite.color : "") + " pos=" + o.transform.position;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object Argument(string s)
	{
		int i;
		return int.TryParse(s, out i) ? (object)i : s;
	}
}
