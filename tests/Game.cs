// Drives the host's scenes as a user does, each test with its own PlayerPrefs file.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static void Start(string scene)
	{
		File.Delete(PlayerPrefs.path);
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "test-" + Guid.NewGuid() + ".prefs");
		UnityEngine.Random.generator = new System.Random(1);
		Input.Up();
		Time.timeScale = 1;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Scenes.Register();
		Engine.Load(scene);
		Engine.screen.Clear();
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}

	public static void Tap(float x, float y) { Do("down " + x + " " + y, "frames 5", "up", "frames 2"); }

	// GameScene up to the start of the run; without the level's pieces and enemies unless asked.
	public static PlayerMovement Run(bool level = false)
	{
		Start("GameScene");
		return Begin(level);
	}

	public static PlayerMovement Begin(bool level)
	{
		GameObject.Find("SpawnFirstPiece").SetActive(level);
		Tap(400, 300);
		Find<EnemyManager>("EnemyManager").enabled = level;
		Do("frames 125");
		Tap(400, 300);
		return Find<PlayerMovement>("Player");
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static bool Shown(string line) { return Engine.screen.Contains(line); }

	public static int Count(string line) { return Engine.screen.Count(l => l == line); }
}
