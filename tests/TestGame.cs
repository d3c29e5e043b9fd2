using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Headless;
using UnityEngine;
using Xunit;

/// <summary>Drives the game as the example does, each test from a fresh data folder and fresh singletons.</summary>
public static class TestGame
{
	static Dictionary<FieldInfo, object> statics;
	static string folder;

	/// <summary>New empty data folder, then Relaunch.</summary>
	public static void Fresh()
	{
		if (folder != null)
			try { Directory.Delete(folder, true); } catch (IOException) { }
		folder = Path.Combine(Path.GetTempPath(), "slalom-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
		Relaunch();
	}

	/// <summary>As a new start of the program on the same data folder: the game's statics as they were before any test, the engine reset.</summary>
	public static void Relaunch()
	{
		// Every static of the game (singleton Instance fields, menu rooms...) goes back to its first value.
		if (statics == null)
			statics = typeof(MainMenuScript).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => Copy(f.GetValue(null)));
		else
			foreach (var s in statics)
				s.Key.SetValue(null, Copy(s.Value));
		Engine.Reset();
		Scenes.Register();
	}

	static object Copy(object value) => value is System.Array a ? a.Clone() : value;

	/// <summary>Fresh game started from scene Init, run until the menu's title is over and it shows buttons.</summary>
	public static void Start()
	{
		Fresh();
		Engine.LoadScene("Init");
		for (int i = 0; i < 60 * 20 && !(Application.loadedLevelName == "GameNew" && Engine.Gui.Any(g => g.Kind == "button")); i++)
			Engine.Frame();
		Assert.Equal("GameNew", Application.loadedLevelName);
	}

	/// <summary>Fresh game with the slope or event scene loaded directly and one frame run.</summary>
	public static void Race(string level)
	{
		Fresh();
		Engine.LoadScene(level);
		Engine.Frame();
	}

	/// <summary>The example program run with these typed lines as its input, to their end.</summary>
	public static void Launch(params string[] lines)
	{
		Console.SetIn(new StringReader(string.Join("\n", lines)));
		Program.Main();
	}

	public static void Do(params string[] commands)
	{
		foreach (var c in commands)
			Commands.Execute(c);
	}

	public static GuiItem Button(string text) => Engine.Gui.FirstOrDefault(g => g.Kind == "button" && g.Text == text);

	public static void Tap(string text)
	{
		var b = Button(text);
		Assert.True(b != null, "no button " + text);
		Engine.Tap(b.Rect.x + b.Rect.width / 2, b.Rect.y + b.Rect.height / 2);
		Engine.Frame();
	}

	public static bool Shows(string text) => Engine.Gui.Any(g => g.Text == text);

	public static T Script<T>(string objectName) where T : Component
	{
		var o = GameObject.Find(objectName);
		return o == null ? null : o.GetComponent<T>();
	}
}
