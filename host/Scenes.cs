// The scenes, built in code as the scripts expect them: every field a script reads is set, art
// and sound are blank placeholders, and each animation has a clip of a set length.
using System;
using UnityEngine;

public static partial class Scenes
{
	// Where the score service stand-in listens (a setting: --score-url or SCORE_URL).
	public static string scoreUrl = Environment.GetEnvironmentVariable("SCORE_URL") ?? "http://127.0.0.1:8089/";

	/// <summary>
	/// These names are the keys Engine.Load looks up. They must exactly match the names scripts
	/// load, such as the Back button's "TitleScreen".
	/// </summary>
	public static void Register()
	{
		Engine.Register("TitleScreen", TitleScreen);
		Engine.Register("GameScene", GameScene);
		Engine.Register("ScoreScreen", ScoreScreen);
		Engine.Register("Demo", Demo);
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are world coordinates even when there
	/// is a parent.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Places the new object at the parent's position, or at the origin when there is no parent.
	/// </summary>
	static GameObject Obj(string name, Transform parent) { return Obj(name, parent, parent == null ? 0 : parent.position.x, parent == null ? 0 : parent.position.y, parent == null ? 0 : parent.position.z); }

	static T Add<T>(string name, Transform parent) where T : Component, new() { return Obj(name, parent).AddComponent<T>(); }

	/// <summary>
	/// Takes pairs of a name and a length. A negative length marks a looping clip of that absolute
	/// length, so "run", -0.5f gives a 0.5-second loop. Lengths must be boxed floats, because an
	/// int such as 2 fails the unboxing cast. An odd number of arguments reads past the end of the
	/// array.
	/// </summary>
	static Animation Clips(GameObject go, params object[] clips)
	{
		Animation a = go.AddComponent<Animation>();
		for (int i = 0; i < clips.Length; i += 2)
			a.AddClip((string)clips[i], Math.Abs((float)clips[i + 1]), (float)clips[i + 1] < 0);
		return a;
	}

	static tk2dTextMesh Text(string name, Transform parent, string text)
	{
		tk2dTextMesh t = Add<tk2dTextMesh>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>
	/// The textures are named name0 through name followed by count minus 1, such as badge0 to
	/// badge6.
	/// </summary>
	static Texture[] Textures(string name, int count)
	{
		Texture[] textures = new Texture[count];
		for (int i = 0; i < count; i++)
			textures[i] = new Texture(name + i);
		return textures;
	}

	// The GUI camera looks at the interface, laid out far above the level: a screen pixel is a
	// hundredth of a unit there.
	static cameraMouseDownMovile GuiCamera(bool tapOnRelease)
	{
		// At 1000 units up and 10 back, the GUI sits far above the level's range of y.
		GameObject go = Obj("GUI Camera", null, 0, 1000, -10);
		Camera c = go.AddComponent<Camera>();
		c.orthographic = true;
		// This is half the screen height in units at 100 pixels per unit; a screen 480 pixels tall
		// gives 2.4.
		c.orthographicSize = Screen.height / 200f;
		cameraMouseDownMovile input = go.AddComponent<cameraMouseDownMovile>();
		input.tapOnRelease = tapOnRelease;
		return input;
	}

	// A button over the screen rectangle x, y, width, height in pixels (0,0 bottom left).
	static GameObject Button(string name, Transform parent, float x, float y, float w, float h)
	{
		// Converts the rectangle's centre to units measured from the screen's centre. On an 800 by
		// 480 screen, the Fly button (600, 0, 200, 150) gets x (600+100-400)/100 = 3 and y 1000 +
		// (0+75-240)/100 = 998.35, with a collider 2 by 1.5 units.
		GameObject go = Obj(name, parent, (x + w / 2 - Screen.width / 2) / 100, 1000 + (y + h / 2 - Screen.height / 2) / 100, 0);
		go.AddComponent<BoxCollider>().size = new Vector3(w / 100, h / 100, 1);
		return go;
	}

	static void TitleScreen()
	{
		// tapOnRelease is true here, unlike in the game scene.
		GuiCamera(true);
		TitleScreen title = Add<TitleScreen>("TitleScreen", null);
		title.loadObject = Obj("Load", null);
		// close plays once for half a second; idle loops.
		Clips(title.loadObject, "close", 0.5f, "idle", -1f);
		title.menuObject = Obj("Menu", null);
		Clips(title.menuObject, "show", 0.5f);
		title.tapToBeginObject = Obj("TapToBegin", null);
		title.tapToBeginObject.AddComponent<TextMesh>().text = "Tap to begin";
		title.tapToBeginObject.SetActive(false);
		string[] names = { "Play", "Score", "Store" };
		for (int i = 0; i < 3; i++)
		{
			// Play, Score and Store stack at y 220, 140 and 60. Button i gets ButtonType value i,
			// so the names and the enum's first three values pair up by position.
			TittleButtons b = Button(names[i], title.menuObject.transform, 300, 220 - 80 * i, 200, 60).AddComponent<TittleButtons>();
			b.titleScript = title;
			b.type = (ButtonType)i;
		}
	}

	static void ScoreScreen()
	{
		cameraMouseDownMovile gui = GuiCamera(true);
		GameObject cam = Obj("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographic = true;
		cam.GetComponent<Camera>().orthographicSize = 2.4f;
		cam.AddComponent<ScoreCameraScroll>();
		ScoreTableManager table = Add<ScoreTableManager>("ScoreTable", null);
		table.transform.position = new Vector3(0, 1.5f, 0);
		table.rowOffset = 0.5f;
		table.scoreManager = Add<PlayerRecord>("Records", null);
		// The same record limit as the game scene's PlayerRecord.
		table.scoreManager.maxRecords = 18;
		GameObject row = Obj("Row", null);
		// The row is a template removed from the scene; its four texts are children, so Prefab
		// removes them too.
		Engine.Prefab(row);
		table.scoreText = row.AddComponent<ScoreRowData>();
		table.scoreText.playerText = Text("RowName", row.transform, "");
		table.scoreText.coinText = Text("RowCoins", row.transform, "");
		table.scoreText.distanceText = Text("RowDistance", row.transform, "");
		table.scoreText.scoreText = Text("RowScore", row.transform, "");
		MaxLeague league = Add<MaxLeague>("MaxLeague", null);
		league.badgeMesh = league.gameObject.AddComponent<MeshRenderer>();
		league.leagues = Textures("league", 7);
		GoToSceneClick back = Button("Back", gui.transform, 0, 0, 160, 80).AddComponent<GoToSceneClick>();
		// This name must match one passed to Engine.Register.
		back.scene = "TitleScreen";
		Button("OnlineTable", gui.transform, 640, 0, 160, 80).AddComponent<OpenOnlineTable>();
	}

	/// <summary>
	/// The Demo scene holds a high-score component and a leaderboard component, both pointed at
	/// scoreUrl; guiID 1 is set only on the leaderboard.
	/// </summary>
	static void Demo()
	{
		HighScoreDemoObject high = Add<HighScoreDemoObject>("HighScores", null);
		high.HighScores = high.gameObject.AddComponent<crHighscores>();
		high.HighScores.onlinePHPURL = scoreUrl;
		LoaderBoardDemoObject board = Add<LoaderBoardDemoObject>("Leaderboard", null);
		board.Leaderboard = board.gameObject.AddComponent<crLeaderboard>();
		board.Leaderboard.onlinePHPURL = scoreUrl;
		board.Leaderboard.guiID = 1;
	}
}
