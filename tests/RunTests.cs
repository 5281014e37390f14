/*
 * Scenarios across the title screen, game scene and score screen: saved records, queued messages,
 * the intro, flying, power and the phoenix, game over and the score table. Records are written
 * with PlayerRecord.SetRecord and read back only after Engine.Load reloads the scene, so the load
 * must come between them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	[Fact]
	public void RecordsComeBackBestFirstAsTheyWereSaved()
	{
		Game.Start("GameScene");
		PlayerRecord records = Game.Find<PlayerRecord>("PlayerRecord");
		records.SetRecord("ann", -120, 5, 125);
		records.SetRecord("bob", -300, 9, 309);
		records.SetRecord("cy", -50.5f, 1, 51);
		Engine.Load("GameScene");
		PlayerData[] loaded = PlayerRecord.highScores.Cast<PlayerData>().ToArray();
		// Saved as ann, bob, cy but loaded as bob (-300), ann (-120), cy (-50.5): the furthest
		// run, the most negative distance, comes first.
		Assert.Equal(new[] { "bob", "ann", "cy" }, loaded.Select(p => p.name));
		Assert.Equal(new[] { -300f, -120f, -50.5f }, loaded.Select(p => p.distance));
		Assert.Equal(new[] { 9, 5, 1 }, loaded.Select(p => p.coins));
		Assert.Equal(new[] { 309f, 125f, 51f }, loaded.Select(p => p.totalRecord));
	}

	[Fact]
	public void AMessageSentWhileAnotherPlaysWaitsForIt()
	{
		Game.Start("GameScene");
		MessageGUI.ShowText("first", 0);
		Game.Do("frames 2");
		MessageGUI.ShowText("second", 0);
		Game.Do("frames 30");
		// Thirty frames after both calls only the first message has shown; the second follows
		// within 20 more.
		Assert.True(Game.Shown("Message: first"));
		Assert.False(Game.Shown("Message: second"));
		Game.Do("frames 20");
		Assert.True(Game.Shown("Message: second"));
	}

	[Fact]
	public void TitleScreenBlinksShowsTheMenuAndLoadsEachPlace()
	{
		Game.Start("TitleScreen");
		GameObject prompt = Game.Find<TitleScreen>("TitleScreen").tapToBeginObject;
		Game.Do("frames 16");
		// The prompt is hidden at frame 16 and shown again by frame 31, so it blinks.
		Assert.False(prompt.activeSelf);
		Game.Do("frames 15");
		Assert.True(prompt.activeSelf);
		Game.Tap(700, 450);
		Assert.True(GameObject.Find("Menu").animation.isPlaying);
		Game.Tap(400, 170);
		Assert.Equal(1, Game.Count("Scene ScoreScreen"));
		Game.Start("TitleScreen");
		Game.Tap(400, 90);
		Assert.True(Game.Shown("Open https://play.google.com/store/apps/developer?id=Sample+Studio"));
		// Two quick presses load GameScene only once.
		Game.Do("down 400 250", "frames 2", "up", "down 400 250", "frames 5", "up", "frames 5");
		Assert.Equal(1, Game.Count("Scene GameScene"));
	}

	[Fact]
	public void ATapPlaysTheIntroAndTheNextStartsTheRun()
	{
		Game.Start("GameScene");
		Game.Tap(400, 300);
		Assert.True(GameObject.Find("IntroCheck").animation.IsPlaying("open"));
		Game.Do("frames 30");
		Assert.True(GameObject.Find("Main Camera").animation.IsPlaying("cameraIntro"));
		// The run cannot begin until the camera intro has played for about 100 frames.
		Assert.False(GameManager.canBegin);
		Game.Do("frames 100");
		Assert.True(GameManager.canBegin);
		Assert.True(Game.Shown("Tutorial: Hold the right button to fly, tap the left one to dash"));
		Assert.False(Game.Find<PlayerMovement>("Player").enabled);
		Game.Tap(400, 300);
		Assert.True(Game.Find<PlayerMovement>("Player").enabled);
		Assert.False(GameObject.Find("Tutorial"));
	}

	[Fact]
	public void FlyingClimbsAndFallsWithinTheHeightsWhileTheRunSpeedsUp()
	{
		PlayerMovement player = Game.Run();
		Transform camera = GameObject.Find("Main Camera").transform;
		Game.Do("frames 2");
		float speed = PlayerMovement.playerSpeed;
		Game.Do("down 700 50", "frames 45");
		// Holding the right button for 45 frames climbs to between maxHeight - 0.3 and maxHeight +
		// maxFlyForce.
		Assert.InRange(player.transform.position.y, player.maxHeight - 0.3f, player.maxHeight + player.maxFlyForce);
		Game.Do("up", "frames 45");
		Assert.True(player.transform.position.y >= player.minHeight && player.transform.position.y < 1);
		Game.Do("frames 150");
		// A falling playerSpeed is the run speeding up, since the run heads to -x.
		Assert.True(PlayerMovement.playerSpeed < speed);
		Assert.InRange(camera.position.x - player.transform.position.x, -1f, 5f);
		Assert.True(Game.Shown("Message: 50 metters!"));
	}

	[Fact]
	public void PowerFillsOnTheGroundDashSpendsItAndFullPowerMakesThePhoenix()
	{
		PlayerMovement player = null;
		// Power fills whether Begin comes right at scene start or one frame later.
		for (int late = 0; late < 2; late++)
		{
			Game.Start("GameScene");
			Game.Do("frames " + late);
			player = Game.Begin(false);
			float start = PlayerMovement.powerSpeed;
			Game.Do("frames 60");
			Assert.True(PlayerMovement.powerSpeed > start);
		}
		Assert.Equal(PlayerMovement.powerSpeed, SpeedBar.barValue);
		float power = PlayerMovement.powerSpeed;
		Game.Do("down 100 50", "frames 1", "up", "frames 3");
		Assert.True(PlayerMovement.isDashing);
		Assert.Equal(MobileButonState.Up, MobileInputManager.buttonState[0]);
		// A dash takes dashCost of power, with at most 0.15 refilled in the three frames since.
		Assert.InRange(PlayerMovement.powerSpeed, power - player.dashCost, power - player.dashCost + 0.15f);
		Game.Do("frames 200");
		Assert.True(Game.Shown("Message: Phoenix is Ready!!!"));
		Game.Do("down 100 50", "frames 3");
		// Holding the left button with the phoenix ready slows time to 0.2 until release.
		Assert.Equal(0.2f, Time.timeScale);
		Game.Do("up", "frames 60");
		Assert.True(PlayerMovement.isPhoenix);
		Assert.True(GameObject.Find("Phoenix"));
		Assert.Equal(-0.5f, Game.Find<SpeedBar>("SpeedBar").barMesh.mainTextureOffset.y);
		Game.Do("frames 50");
		Assert.True(PlayerMovement.isPhoenix);
		Game.Do("frames 30");
		// The phoenix ends between 110 and 140 frames after the button is released.
		Assert.False(PlayerMovement.isPhoenix);
		Assert.True(GameObject.Find("Bird"));
		Game.Tap(400, 40);
		// After the phoenix ends, a tap at the top of the screen starts it again at once.
		Assert.True(PlayerMovement.isPhoenix);
	}

	[Fact]
	public void GameOverShowsTheRecordScreenAndSavingOpensTheTable()
	{
		PlayerMovement player = Game.Run();
		Game.Do("frames 60");
		PlayerMovement.TouchEnemy();
		GameManager.coins = 7;
		Game.Do("frames 2");
		Assert.False(player.enabled);
		// Distance is -x to one decimal: x = -123.46 gives 123.5, and points are (int)(7 + 123.5)
		// = 130.
		float distance = Mathf.Round(player.transform.position.x * -10) / 10;
		Assert.True(Game.Shown("DistanceText: " + distance + " Mts."));
		Assert.True(Game.Shown("CoinsText: x 7"));
		Assert.True(Game.Shown("PointsText: " + (int)(7 + distance) + " Points"));
		// Eleven backspaces empty the name field, and the 14-character name is cut to its first
		// 12.
		Game.Do("type \\b\\b\\b\\b\\b\\b\\b\\b\\b\\b\\bRobin Hood Jr.", "frames 2");
		Assert.Equal("Robin Hood J", RecordScreen.recordName);
		Game.Do("down 600 80", "frames 3", "up", "frames 3", "down 600 80", "frames 3", "up", "frames 3");
		Assert.Equal(1, Game.Count("Scene ScoreScreen"));
		Assert.Equal("Robin Hood J", PlayerPrefs.GetString("0-name", null));
		// The saved distance is the run's negative x, the sign the record table sorts on.
		Assert.Equal(-distance, PlayerPrefs.GetFloat("0-distance", 0), 1);
	}

	[Fact]
	public void TheScoreTableListsRecordsBestFirstScrollsAndGoesBack()
	{
		Game.Start("ScoreScreen");
		PlayerRecord records = Game.Find<PlayerRecord>("Records");
		for (int i = 1; i <= 12; i++)
			records.SetRecord("p" + i, -10 * i, i, 11 * i);
		PlayerPrefs.SetInt("maxLeague", 2);
		Engine.Load("ScoreScreen");
		string[] names = Engine.screen.Where(l => l.StartsWith("RowName: ")).ToArray();
		Assert.Equal(12, names.Length);
		Assert.Equal("RowName: p12", names[0]);
		Assert.Equal("RowName: p1", names[11]);
		Assert.Equal("league2", Game.Find<MaxLeague>("MaxLeague").badgeMesh.material.mainTexture.name);
		Transform camera = GameObject.Find("Main Camera").transform;
		Game.Do("down 400 100", "frames 2", "down 400 400", "frames 2");
		// A drag of 300 pixels moves the camera to y -2.
		Assert.Equal(-2, camera.position.y, 2);
		Game.Do("down 400 1800", "frames 2", "up", "frames 2");
		// A drag far past the list leaves the camera at -7.7, the lowest it goes with these twelve
		// rows.
		Assert.Equal(-7.7f, camera.position.y, 2);
		Game.Tap(50, 40);
		Assert.True(Game.Shown("Scene TitleScreen"));
	}
}
