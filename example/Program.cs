using System;
using Headless;

/// <summary>Unity's and the phone's part: builds the scenes, loads Init, runs the typed commands, then saves PlayerPrefs as the player does at quit.</summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("Init");
		string line;
		while ((line = Console.ReadLine()) != null && Commands.Execute(line))
		{
		}
		UnityEngine.PlayerPrefs.Save();
	}
}
