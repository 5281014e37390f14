/*
 * These xunit scenarios drive the game frame by frame through Game.Do command strings ("down x y",
 * "up", "frames n", "type"). They then check scene objects, static fields such as
 * GameManager.coins and the lines gathered in Engine.screen. Each test first reaches a running
 * game with Game.Run or Game.Start and reads the values it compares just before the action it
 * checks, so moving a Game.Do step changes what is measured. Place and Pieces reach the
 * LevelPieceManager named "PieceManager" and stand a chosen piece near the player. Several tests
 * switch off the EnemyManager so only level pieces act.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static LevelPieceManager Pieces() { return Game.Find<LevelPieceManager>("PieceManager"); }

	// A level piece stood so that its enemy or obstacle is the given distance ahead of the player.
	static GameObject Place(int piece, float ahead, PlayerMovement player)
	{
		// levelPieces also holds inactive pieces (other tests filter on activeSelf), so the chosen
		// piece is switched on below.
		GameObject go = Pieces().levelPieces[piece];
		// With ahead 2 the piece origin lands 16 units to +x of the player and 0.5 lower; a larger
		// ahead moves it toward -x, the direction the run goes, since distances in these tests
		// grow as x falls.
		go.transform.position = player.transform.position + new Vector3(18 - ahead, -0.5f, 0);
		go.SetActive(true);
		return go;
	}

	[Fact]
	public void PiecesComeAsTheNewestIsSeenWithinTheCapAndGoBackWhenPassed()
	{
		PlayerMovement player = Game.Run(true);
		Game.Find<EnemyManager>("EnemyManager").enabled = false;
		LevelPieceManager pieces = Pieces();
		List<GameObject> placed = new List<GameObject>();
		List<float> at = new List<float>();
		// Holding the right button keeps the player flying, so pieces keep coming while nothing
		// else is pressed.
		Game.Do("down 700 50");
		// Stops after eight new pieces or 2400 frames, whichever comes first.
		for (int i = 0; i < 2400 && placed.Count < 8; i++)
		{
			Game.Do("frames 1");
			// A piece counts only when lastPiece differs from the last one recorded, so each
			// placement is stored once however many frames it stays newest.
			if (pieces.lastPiece != null && (placed.Count == 0 || placed[placed.Count - 1] != pieces.lastPiece))
			{
				placed.Add(pieces.lastPiece);
				at.Add(pieces.lastPiece.transform.position.x);
			}
			// Three diamonds after the sixth piece make the seventh the reward piece, and it
			// spends them, as the asserts on placed[6] and diamonds show.
			if (placed.Count == 6)
				GameManager.diamonds = 3;
		}
		// Pieces sit on a 24-unit grid offset by 10: an x of -34 gives -24 % 24 == 0.
		Assert.Equal(0, (at[0] + 10) % 24);
		// Each later piece stands 24 units further toward -x than the one before.
		Assert.Equal(new[] { at[0] - 24, at[0] - 48 }, at.Skip(1).Take(2));
		// The first two pieces come only from Piece0 to Piece3.
		Assert.All(placed.Take(2), p => Assert.Contains(p.name, new[] { "Piece0", "Piece1", "Piece2", "Piece3" }));
		Assert.True(Game.Shown("max dificulty is now 5"));
		Assert.Equal(pieces.rewardPiece, placed[6]);
		Assert.Equal(at[6] - 24, at[7]);
		Assert.Equal(0, GameManager.diamonds);
		Assert.Contains(Engine.screen, l => l.StartsWith("Piece"));
		// The pickups under the second piece are at least six and only coins, fruits and diamonds.
		string[] items = placed[1].transform.FindChild("Pickups").Cast<Transform>().Select(t => t.name).ToArray();
		Assert.True(items.Length >= 6);
		Assert.All(items, n => Assert.Contains(n, new[] { "Coin(Clone)", "Fruit(Clone)", "Diamond(Clone)" }));
	}

	[Fact]
	public void PickupsPayCoinsPowerAndDiamondsAndEnemiesPayOnlyADash()
	{
		PlayerMovement player = Game.Run(true);
		Game.Find<EnemyManager>("EnemyManager").enabled = false;
		Game.Do("frames 10");
		// The player is held still so pickups can be moved onto it and hit within a known number
		// of frames.
		PlayerMovement.canMove = false;
		int coins = GameManager.coins, diamonds = GameManager.diamonds;
		// A snapshot of the pickups on active pieces, taken before any is collected, so the later
		// First calls still find each kind.
		Transform[] items = Pieces().levelPieces.Where(p => p.activeSelf).SelectMany(p => p.transform.FindChild("Pickups").Cast<Transform>()).ToArray();
		items.First(t => t.name == "Coin(Clone)").position = player.transform.position;
		Game.Do("frames 2");
		Assert.True(GameManager.coins > coins);
		Assert.True(Game.Shown("CoinText: x " + GameManager.coins));
		Assert.True(Game.Find<ParticleSystem>("CoinParticles").emitted > 0);
		float power = PlayerMovement.powerSpeed;
		items.First(t => t.name == "Fruit(Clone)").position = player.transform.position;
		Game.Do("frames 6");
		Assert.True(PlayerMovement.powerSpeed >= power + 1);
		Assert.Equal("fruit", player.audio.lastPlayed.name);
		// Filling power and starting the coroutine make the player a phoenix without waiting for
		// the power bar.
		PlayerMovement.GetFruit(1, 1);
		player.StartCoroutine(player.TransformToPhoenix());
		Game.Do("frames 40");
		float time = PlayerMovement.phoenixTimer;
		// Fruit taken while a phoenix adds to phoenixTimer rather than only to power.
		PlayerMovement.GetFruit(0.5f, 1);
		Game.Do("frames 1");
		Assert.True(PlayerMovement.phoenixTimer > time);
		items.First(t => t.name == "Diamond(Clone)").position = player.transform.position;
		coins = GameManager.coins;
		diamonds = GameManager.diamonds;
		Game.Do("frames 1");
		Assert.Equal(diamonds + 1, GameManager.diamonds);
		// A diamond pays one diamond and 10 coins at once.
		Assert.Equal(coins + 10, GameManager.coins);

		GameObject bird = Game.Find<EnemyManager>("EnemyManager").enemiesArea1[0];
		bird.SetActiveRecursively(true);
		bird.transform.position = player.transform.position;
		coins = GameManager.coins;
		Game.Do("frames 1");
		// A bird met as a phoenix pays 5 coins, plays its die animation and leaves the player
		// running.
		Assert.Equal(coins + 5, GameManager.coins);
		Assert.True(bird.animation.IsPlaying("die"));
		Assert.True(player.enabled);
		// After 200 frames the phoenix has ended, so the same bird, switched back on with its
		// children, now ends the run and brings up the RecordScreen.
		Game.Do("frames 200");
		Assert.False(PlayerMovement.isPhoenix);
		bird.SetActiveRecursively(true);
		bird.transform.position = player.transform.position;
		Game.Do("frames 2");
		Assert.False(player.enabled);
		Assert.True(GameObject.Find("RecordScreen"));
	}

	[Fact]
	public void QuickCoinsMakeAComboThatPaysPastTheFirstTiers()
	{
		Game.Run();
		// Seven coins, one a frame, show "x6" on the combo counter.
		for (int i = 0; i < 7; i++)
		{
			GameManager.GetCoin(1);
			Game.Do("frames 1");
		}
		Assert.True(Game.Shown("ComboText: x6"));
		// The 35-frame waits let the combo close before coins and messages are checked.
		Game.Do("frames 35");
		Assert.DoesNotContain(Engine.screen, l => l.EndsWith("Combo Coins x2!!"));
		// A combo of this size pays nothing extra: seven coins give exactly seven.
		Assert.Equal(7, GameManager.coins);
		for (int i = 0; i < 11; i++)
		{
			GameManager.GetCoin(1);
			Game.Do("frames 1");
		}
		Game.Do("frames 35");
		Assert.True(Game.Shown("Message: Good Combo Coins x2!!"));
		// 7 + 11 coins collected give 18, so the longer combo paid 20 more.
		Assert.Equal(38, GameManager.coins);
	}

	[Fact]
	public void TheEnemyPoolSendsBirdsAndFloatersSoonerAndSooner()
	{
		PlayerMovement player = Game.Run(true);
		// Without the first piece and with the player off, only the enemy pool acts during the
		// loop.
		GameObject.Find("SpawnFirstPiece").SetActive(false);
		player.enabled = false;
		EnemyManager enemies = Game.Find<EnemyManager>("EnemyManager");
		float most = enemies.maxTimeCall;
		Bird bird = enemies.enemiesArea1[0].GetComponent<Bird>();
		List<BirdState> states = new List<BirdState>();
		for (int i = 0; i < 750; i++)
		{
			Game.Do("frames 1");
			// A bird state is stored only while the bird is active and only when it changes,
			// giving the order of its states.
			if (bird.gameObject.activeSelf && (states.Count == 0 || states[states.Count - 1] != bird.state))
				states.Add(bird.state);
		}
		// Over 750 frames the longest wait between spawns has shrunk.
		Assert.True(enemies.maxTimeCall < most);
		Assert.Equal(new[] { BirdState.Searching, BirdState.Preparing, BirdState.Flying }, states.Take(3));
		Assert.Contains(Engine.screen, l => l.StartsWith("spawning Enemy, next enemy will be spawn in "));
		FloatingEnemy floater = enemies.enemiesArea1.Select(e => e.GetComponent<FloatingEnemy>()).First(f => f != null && f.gameObject.activeSelf);
		Camera camera = Camera.main;
		// Stands the floater 400 pixels past the left edge of the screen at depth 12.
		floater.transform.position = camera.ScreenToWorldPoint(new Vector3(-400, 240, 12));
		Game.Do("frames 2");
		// Two frames later it is back at the right screen edge at the same depth, to whole units.
		Assert.Equal(camera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 12)).x, floater.transform.position.x, 0);
		// Sentinels outside any height the floater reaches, so the first frame sets both.
		float low = 99, high = -99;
		for (int i = 0; i < 100; i++)
		{
			Game.Do("frames 1");
			low = System.Math.Min(low, floater.transform.position.y);
			high = System.Math.Max(high, floater.transform.position.y);
		}
		// Over 100 frames the floater bobs through 1.5 to 2.1 units of height.
		Assert.InRange(high - low, 1.5f, 2.1f);
	}

	[Fact]
	public void AFrogShootsItsTongueToTheCeilingAndAPlantBites()
	{
		PlayerMovement player = Game.Run();
		player.enabled = false;
		Frog frog = Place(2, 2, player).transform.FindChild("Frog").GetComponent<Frog>();
		Game.Do("frames 10");
		Assert.Equal(FrogState.Shoot, frog.state);
		// Ten frames in, the tongue is shooting and still near 0.5 high.
		Assert.Equal(0.5f, frog.tounge.position.y, 2);
		Game.Do("frames 20");
		Assert.Equal(FrogState.Hold, frog.state);
		Assert.InRange(frog.tounge.position.y, 6.5f, 7.5f);
		// While holding, the dead area is as tall as the tongue reaches.
		Assert.Equal(frog.tounge.position.y, frog.deadArea.size.y, 1);
		// Switching the frog off and on resets its dead area to a height of 1.
		frog.gameObject.SetActive(false);
		frog.gameObject.SetActive(true);
		Assert.Equal(1, frog.deadArea.size.y);
		// Touching the player makes the tongue come back down below 7.
		frog.OnTriggerEnter(player.controller);
		Game.Do("frames 20");
		Assert.True(frog.tounge.position.y < 7);
		Plant plant = Place(3, 2, player).transform.FindChild("Plant").GetComponent<Plant>();
		Game.Do("frames 2");
		Assert.Equal(PlantStats.Bitting, plant.state);
		Assert.True(plant.animations.IsPlaying("bite"));
	}

	[Fact]
	public void ADashBreaksCratesAndBugsAndThePhoenixDestroysWhatItMeets()
	{
		PlayerMovement player = Game.Run();
		GameObject crates = Place(1, 3, player);
		// The left button is the dash; a short press three units before the crates breaks them
		// into debris.
		Game.Do("down 100 50", "frames 3", "up", "frames 10");
		Assert.Null(crates.transform.FindChild("Crate"));
		Assert.True(GameObject.Find("Debris(Clone)"));
		GameObject bugs = Place(4, 5, player);
		SurpriseBug bug = bugs.transform.FindChild("SurpriseBug").GetComponent<SurpriseBug>();
		Game.Do("down 100 50", "frames 3", "up");
		// Waits at most 15 frames for the bug to lose its collider after the dash.
		for (int i = 0; i < 15 && bug.collider.enabled; i++)
			Game.Do("frames 1");
		// A broken bug shows exactly one of its spawneable objects.
		Assert.Single(bug.spawneableObjects, o => o.activeSelf);
		Game.Do("frames 1");
		Assert.False(bug.bugGameObject.activeSelf);
		Assert.False(bug.collider.enabled);
		// This tap starts the phoenix, as the last phoenix test in RunTests shows.
		Game.Tap(400, 40);
		Game.Do("frames 45");
		crates = Place(7, 3, player);
		// A 12-unit tall collider lets the phoenix meet the crate whatever height it flies at.
		crates.transform.FindChild("Crate").GetComponent<BoxCollider>().size = new Vector3(1, 12, 2);
		Game.Do("frames 15");
		Assert.Null(crates.transform.FindChild("Crate"));
	}

	[Fact]
	public void EarlierRecordsStandAsFlagsAndPassingOneMovesThePlaceUp()
	{
		Game.Start("GameScene");
		PlayerRecord records = Game.Find<PlayerRecord>("PlayerRecord");
		// SetRecord takes name, distance, coins and total; distances are negative because the run
		// heads to -x.
		records.SetRecord("far", -90, 0, 90);
		records.SetRecord("near", -20, 0, 20);
		Engine.Load("GameScene");
		FlagData flag = Game.Find<FlagData>("Flag(Clone)");
		Assert.Equal("far", flag.flagName);
		Assert.Equal(-90, flag.transform.position.x);
		// Two earlier records are ahead, so the place shows frame 2.
		Assert.True(Game.Shown("Place: frame 2"));
		Game.Begin(false);
		Game.Do("frames 100");
		Assert.True(Game.Shown("Message: New Distance Record!!"));
		// Passing the nearer record at -20 gives a new distance record and moves the place to
		// frame 1.
		Assert.True(Game.Shown("Place: frame 1"));
		Assert.False(Game.Shown("Place: frame 0"));
		Assert.False(flag.awakeBird.activeSelf);
		Game.Do("frames 300");
		// Passing the record at -90 moves the place to frame 0 and wakes the flag's bird.
		Assert.True(Game.Shown("Place: frame 0"));
		Assert.True(flag.awakeBird.activeSelf);
	}

	[Fact]
	public void TheBackdropScrollsAndAnimatesWithTheCamera()
	{
		PlayerMovement player = Game.Run(true);
		Game.Find<EnemyManager>("EnemyManager").enabled = false;
		Game.Do("down 700 50", "frames 120");
		Transform camera = GameObject.Find("Main Camera").transform;
		// The sky scrolls at -0.005 of the camera's x: a camera at x -200 gives an offset of 1.
		Assert.Equal(-0.005f * camera.position.x, GameObject.Find("Sky").renderer.sharedMaterial.mainTextureOffset.x, 3);
		Assert.True(GameObject.Find("Clouds").renderer.sharedMaterial.mainTextureOffset.x > 0.1f);
		float water = GameObject.Find("Water").renderer.sharedMaterial.mainTextureOffset.x;
		Assert.True(water > 0);
		// The water offset moves in steps of 1/16, so 0.1875 passes and 0.2 would not.
		Assert.Equal(0, water % 0.0625f, 3);
		Transform diamond = Pieces().levelPieces.Where(p => p.activeSelf).SelectMany(p => p.transform.FindChild("Pickups").Cast<Transform>()).First(t => t.name == "Diamond(Clone)");
		float angle = diamond.eulerAngles.z;
		Game.Do("frames 15");
		// Adding 360 before the modulo keeps a wrap positive: from 340 to 25 degrees gives (25 -
		// 340 + 360) % 360 = 45.
		Assert.Equal(45, (diamond.eulerAngles.z - angle + 360) % 360, 0);
		// Compared as strings because Vector3.ToString rounds each part to one decimal.
		Assert.NotEqual(new Vector3(0, 3, -30).ToString(), CameraLook.camOffset.ToString());
		Transform backdrop = GameObject.Find("Backdrop").transform;
		// The backdrop stays up to 8 units to +x of the player.
		Assert.InRange(backdrop.position.x - player.transform.position.x, 0f, 8f);
	}
}
