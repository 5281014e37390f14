/*
 * Tests for online score submission, the share buttons and the two leaderboard demo scenes. The
 * online ones run against a ScoreServer on a random local port: Server first points
 * Scenes.scoreUrl there, and the using block disposes the server when the scenario ends.
 * RecordScreen reaches the record screen by ending a run with PlayerMovement.TouchEnemy.
 */
using System;
using UnityEngine;
using Xunit;

public class OnlineTests
{
	// The score server stand-in on a port of its own, with the scenes pointed at it.
	static ScoreServer Server()
	{
		// Next has an exclusive upper bound, so ports run from 20000 to 59999.
		int port = new System.Random().Next(20000, 60000);
		Scenes.scoreUrl = "http://127.0.0.1:" + port + "/";
		return new ScoreServer(port);
	}

	static void RecordScreen()
	{
		Game.Run();
		Game.Do("frames 30");
		PlayerMovement.TouchEnemy();
		Game.Do("frames 2");
		Game.Tap(160, 80);
	}

	[Fact]
	public void SubmittingOnlineGivesTheRankBadgeAndShareButtonsAndCanBeRetried()
	{
		using (Server())
		{
			RecordScreen();
			// Without reachability the submit tap shows the no-connection text; the second tap
			// retries once it is reachable.
			Application.internetReachability = NetworkReachability.NotReachable;
			Game.Tap(400, 200);
			Assert.True(Game.Shown("RankText: No Internet \n Connection"));
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Game.Tap(400, 200);
			Assert.True(Game.Shown("RankText: 1st place"));
			Assert.Equal("badge0", Game.Find<MeshRenderer>("Badge").material.mainTexture.name);
			Assert.True(GameObject.Find("ShareButtons"));
			// Asks the server for its table, which must hold only the score just submitted.
			WWW table = new WWW(Scenes.scoreUrl + "?action=1");
			Assert.True(table.isDone);
			Assert.Equal("1:XmasPhoenix=" + global::RecordScreen.totalScore, table.text);
			Game.Tap(400, 80);
			Assert.True(Game.Shown("Open http://scoreboard.example/PhoenixRun/scores.php"));
			// Ranks paired with the text and badge each must show: rank 2 gives "2nd place" with
			// badge1, and rank 250 gives "Not Enought Score" with badge6.
			string[] ranks = { "2", "3", "11", "250" };
			string[] texts = { "2nd place", "3rd place", "11th place", "Not Enought Score" };
			string[] badges = { "badge1", "badge1", "badge3", "badge6" };
			for (int i = 0; i < ranks.Length; i++)
			{
				SubmitOnlineScore.SetLeague(ranks[i]);
				Game.Do("frames 1");
				Assert.True(Game.Shown("RankText: " + texts[i]));
				Assert.Equal(badges[i], Game.Find<MeshRenderer>("Badge").material.mainTexture.name);
			}
			// Later, worse ranks leave the stored best league at 0, from the first-place result;
			// the default 6 would show that nothing was stored.
			Assert.Equal(0, PlayerPrefs.GetInt("maxLeague", 6));
		}
	}

	[Fact]
	public void ShareButtonsLogInPostAndLogOut()
	{
		RecordScreen();
		SubmitOnlineScore.SetLeague("4");
		// Both networks start logged out, so the first tap on each button logs in rather than
		// posts.
		FacebookAndroid.logout();
		TwitterAndroid.logout();
		Game.Do("frames 35");
		string message = "I just Scored " + global::RecordScreen.totalScore + " points and got " + global::RecordScreen.coins + " coins in phoenix Run Xmas Game for Android, get yours now!";
		Game.Tap(590, 330);
		Assert.True(Game.Shown("Facebook: logged in, asking publish_stream, email, user_birthday"));
		// The first Facebook tap only logs in; the post, with the badge2 image for league 4, comes
		// on the second tap.
		Assert.False(Game.Shown("Facebook post: " + message + " [Phoenix Run http://scores.example/top-scores http://scores.example/badge2.png]"));
		Game.Tap(590, 330);
		Assert.True(Game.Shown("Facebook post: " + message + " [Phoenix Run http://scores.example/top-scores http://scores.example/badge2.png]"));
		Game.Tap(750, 330);
		Assert.True(Game.Shown("Twitter: logged in"));
		Game.Do("frames 30");
		Assert.True(Game.Shown("Facebook: sprite 0"));
		Assert.True(Game.Shown("Twitter: sprite 2"));
		Game.Tap(750, 330);
		Assert.True(Game.Shown("Twitter post: " + message));
		// Clearing the screen lines makes the sprite checks below see only what the last tap
		// caused.
		Engine.screen.Clear();
		Game.Tap(670, 250);
		Game.Do("frames 30");
		Assert.True(Game.Shown("Facebook: sprite 7"));
		Assert.True(Game.Shown("Twitter: sprite 6"));
	}

	[Fact]
	public void TheDemosSubmitRandomScoresAndShowTheTable()
	{
		using (Server())
		{
			Game.Start("Demo");
			// "type  Ann" appends " Ann" to the existing "Player 1", while eight backspaces empty
			// the leaderboard field before "Lee".
			Game.Do("down 160 408", "up", "type  Ann", "frames 2", "down 160 208", "up", "type \\b\\b\\b\\b\\b\\b\\b\\bLee", "frames 2");
			Assert.Equal("Player 1 Ann", Game.Find<HighScoreDemoObject>("HighScores").PlayerName);
			Assert.Equal("Lee", Game.Find<LoaderBoardDemoObject>("Leaderboard").PlayerName);
			Game.Tap(70, 333);
			Game.Tap(70, 133);
			Game.Do("frames 100");
			Game.Tap(160, 333);
			Assert.True(Game.Shown("GUI Window: High Scores"));
			// Submissions may finish in either order, so both orders of the two names are
			// accepted.
			Assert.Contains(Engine.screen, l => l.StartsWith("GUI Label: Player 1 Ann | Lee") || l.StartsWith("GUI Label: Lee | Player 1 Ann"));
			Engine.screen.Clear();
			Game.Tap(35, 455);
			Assert.True(Game.Shown("GUI Box: High Scores demo"));
			Game.Tap(160, 133);
			Assert.True(Game.Shown("GUI Window: Leaderboard"));
		}
	}
}
