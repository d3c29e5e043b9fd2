using System;
using Headless;

/// <summary>Unity's and the phone's part: builds the scenes, loads Init, then runs the typed commands.</summary>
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
	}
}
