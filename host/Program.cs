// The host example: builds a scene and reads the user's commands from standard input.
//   dotnet run --project host -- [SCENE] [--score-url URL] [--seed N]
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string scene = "TitleScreen";
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--score-url")
				Scenes.scoreUrl = args[++i];
			else if (args[i] == "--seed")
				UnityEngine.Random.generator = new System.Random(int.Parse(args[++i]));
			else
				scene = args[i];
		Scenes.Register();
		Engine.Load(scene);
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line.Trim());
	}

	public static void Run(string command)
	{
		string[] words = command.Split(' ', 2);
		switch (words[0])
		{
			case "down":
				string[] xy = words[1].Split(' ');
				Input.Down(float.Parse(xy[0]), float.Parse(xy[1]));
				break;
			case "up":
				Input.Up();
				break;
			case "frames":
				for (int n = int.Parse(words[1]); n > 0; n--)
					Engine.Step();
				break;
			case "type":
				Input.Type(words.Length > 1 ? words[1].Replace("\\b", "\b") : "");
				break;
			case "":
				break;
			default:
				Console.WriteLine("Unknown command: " + command);
				break;
		}
	}
}
