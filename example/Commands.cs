using System;
using System.Globalization;
using Headless;
using UnityEngine;

/// <summary>The typed commands, one a line; the screen is 960 x 640 so design and screen points are the same.</summary>
public static class Commands
{
	class BadArgument : Exception { }

	/// <summary>Runs one command; false at quit.</summary>
	public static bool Execute(string line)
	{
		var w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		try { return Run(w); }
		catch (BadArgument)
		{
			Engine.Print("bad command " + line.Trim());
			return true;
		}
	}

	static bool Run(string[] w)
	{
		switch (w[0])
		{
		case "quit": return false;
		case "wait": Engine.Run(Number(w, 1)); break;
		case "tap":
			Engine.Tap(Number(w, 1), Number(w, 2));
			Engine.Frame();
			break;
		case "key": Engine.KeyUp(Word(w)); Engine.Frame(); break;
		case "swipe":
			float dx = Number(w, 1);
			Engine.Touch(TouchPhase.Began, Vector2.zero);
			Engine.Frame();
			Engine.Touch(TouchPhase.Moved, new Vector2(dx, 0));
			Engine.Frame();
			Engine.Touch(TouchPhase.Ended, Vector2.zero);
			Engine.Frame();
			break;
		case "tilt": Engine.Tilt(Number(w, 1)); break;
		case "pause": Engine.Pause(true); break;
		case "resume": Engine.Pause(false); break;
		case "alert": Prime31.EtceteraAndroid.PressAlertButton(Word(w)); break;
		case "screen":
			foreach (var s in Engine.ScreenText())
				Engine.Print(s);
			break;
		default: Engine.Print("unknown command " + w[0]); break;
		}
		return true;
	}

	// The rest of the line: key names and alert buttons may hold spaces.
	static string Word(string[] w) => w.Length > 1 ? string.Join(" ", w, 1, w.Length - 1) : throw new BadArgument();

	static float Number(string[] w, int i) =>
		i < w.Length && float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : throw new BadArgument();
}
