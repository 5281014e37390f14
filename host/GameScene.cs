// GameScene: the cameras, the player, the ground, the interface, the managers and the record
// screen; the level's pieces, pickups and enemies come from Level.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Creates a child object named name at the parent's position and returns the new
	/// ParticleSystem on it. The two-argument Obj copies the parent's position; with a null parent
	/// the object sits at the origin.
	/// </summary>
	static ParticleSystem Particles(string name, Transform parent) { return Add<ParticleSystem>(name, parent); }

	/// <summary>
	/// Builds the game scene in one pass. Engine.Load runs this while its loading flag is set and
	/// wakes root objects only after it returns, so Awake sees every field set here whatever the
	/// order of the assignments. Objects that several scripts read, such as the speed bar, the
	/// record manager and the tutorial button, are created once and handed to each of them.
	/// </summary>
	static void GameScene()
	{
		// Passes false for tapOnRelease, unlike the title and score screens, which pass true.
		cameraMouseDownMovile gui = GuiCamera(false);
		// The touch manager shares the GUI camera's object rather than having its own.
		MobileInputManager input = gui.gameObject.AddComponent<MobileInputManager>();

		// The controller is 1 unit tall, so centring the player at y 0.5 puts its feet at y 0, the
		// top face of the ground box built below.
		GameObject player = Obj("Player", null, 0, 0.5f, 0);
		player.tag = "Player";
		CharacterController controller = player.AddComponent<CharacterController>();
		controller.height = 1;
		player.AddComponent<AudioSource>();
		PlayerMovement move = player.AddComponent<PlayerMovement>();
		// The movement script starts disabled, so Engine.Step neither starts nor updates it until
		// something enables it.
		move.enabled = false;
		move.birdGameObject = Obj("Bird", player.transform);
		move.phoenixGameObject = Obj("Phoenix", player.transform);
		// Both looks get the same clips. In Clips a negative length marks a looping clip, so sleep
		// (1 s), run and jump (0.5 s) loop, while dash plays once for 0.3 s.
		foreach (GameObject look in new[] { move.birdGameObject, move.phoenixGameObject })
			Clips(look, "sleep", -1f, "run", -0.5f, "jump", -0.5f, "dash", 0.3f);
		// Only the bird look is shown at the start; the phoenix look and everything under it stay
		// inactive.
		move.phoenixGameObject.SetActive(false);
		move.canTransformInPhoenix = true;
		move.movementSpeed = 5;
		move.playerAcceleration = 1;
		move.maxExtraSpeed = 4;
		move.messageEachUnits = 50;
		move.maxHeight = 6;
		move.minHeight = 0;
		move.dashForce = 10;
		move.dashDecayRate = 10;
		move.phoenixTime = 3;
		move.dashCost = 1;
		move.flyForce = 3;
		move.flyAcceleration = 1;
		move.gravity = 3;
		move.maxFlyForce = 0.15f;
		move.minFlyForce = -0.15f;
		move.partyParticles = Particles("PartyParticles", player.transform);
		move.fireParticles = Particles("FireParticles", player.transform);
		move.phoenixFireParticles = Particles("PhoenixFireParticles", player.transform);
		move.fruitParticles = Particles("FruitParticles", player.transform);
		move.hitParticles = Particles("HitParticles", player.transform);
		move.lightParticles = Particles("LightParticles", player.transform);
		move.fruitSound = new AudioClip("fruit", 0.3f);

		// A centre of -49900 and a width of 100000 make the ground run from x -99900 to x 100,
		// with its top at y 0 and its depth from z -5 to 5. Nearly all of it lies on the negative
		// side, where the level pieces extend.
		GameObject ground = Obj("Ground", null, -49900, -0.5f, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(100000, 1, 10);

		// The camera is placed 12 units out on z and turned 180 degrees about y, so it faces
		// toward negative z, back at the player at z 0.
		GameObject cam = Obj("Main Camera", null, -2.2f, 2, 12);
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(0, 180, 0);
		cam.AddComponent<Camera>();
		// cameraIntro plays once for 2 seconds; it does not loop.
		Clips(cam, "cameraIntro", 2f);
		CameraFollower follower = cam.AddComponent<CameraFollower>();
		follower.target = player.transform;
		follower.initialDistance = 4;
		follower.cameraSpeed = 3;
		follower.animatedTextGameObject = Obj("CameraText", cam.transform);
		Clips(follower.animatedTextGameObject, "Text", 1.5f);
		follower.animatedTextText = follower.animatedTextGameObject.AddComponent<tk2dTextMesh>();
		// One button object serves as the tutorial object of both the follower and the movement
		// script. It covers pixels 200,300 to 600,400.
		follower.tutorialObject = move.tutorialObject = Button("Tutorial", gui.transform, 200, 300, 400, 100);
		move.tutorialObject.AddComponent<TextMesh>().text = "Hold the right button to fly, tap the left one to dash";
		// It starts hidden, so Engine.Activate does not print its TextMesh text when the scene
		// wakes.
		move.tutorialObject.SetActive(false);

		// Root of the in-game interface. It is created inactive, so the speed bar, touch buttons,
		// coin text and place sprite under it are not woken at load. They wake together once
		// something activates it, and IntroCheck receives it as guiObject.
		GameObject face = Obj("Interface", gui.transform);
		face.SetActive(false);
		// IntroCheck is a root object, so it is active from the start; it holds the main camera,
		// its follower and the hidden interface.
		IntroCheck intro = Add<IntroCheck>("IntroCheck", null);
		Clips(intro.gameObject, "open", 1f);
		intro.gameCamera = cam;
		intro.cameraScript = follower;
		intro.guiObject = face;

		// The bar is 300 by 30 pixels at 250,430, which Button turns into a box 3 units wide.
		// BarStart and BarEnd sit 1.5 units on either side of its centre, at its left and right
		// edges.
		SpeedBar bar = Button("SpeedBar", face.transform, 250, 430, 300, 30).AddComponent<SpeedBar>();
		bar.barStart = Obj("BarStart", bar.transform, bar.transform.position.x - 1.5f, bar.transform.position.y, 0).transform;
		bar.barEnd = Obj("BarEnd", bar.transform, bar.transform.position.x + 1.5f, bar.transform.position.y, 0).transform;
		bar.barMesh = new Material("bar");
		// The movement script and the manager receive the same SpeedBar instance.
		move.speedBar = bar;

		GameObject buttons = Obj("MobileButtons", face.transform);
		// The array holds Dash first, then Fly. Dash covers pixels 0 to 200 at the bottom left and
		// Fly covers 600 to 800, matching the left and right buttons named in the tutorial text.
		input.mobileButtons = new[] { Button("Dash", buttons.transform, 0, 0, 200, 150).AddComponent<MobileInputButton>(), Button("Fly", buttons.transform, 600, 0, 200, 150).AddComponent<MobileInputButton>() };
		// Each button gets a link back to the manager that lists it.
		foreach (MobileInputButton b in input.mobileButtons)
			b.manager = input;
		// The phoenix button sits between the two, from pixel 350 to 450, and links straight to
		// the movement script.
		Button("PhoenixButton", buttons.transform, 350, 0, 100, 80).AddComponent<PhoenixButton>().player = move;

		MessageGUI messages = Add<MessageGUI>("MessageGUI", null);
		Clips(messages.gameObject, "Text", 1.5f);
		messages.animatedText = Text("Message", messages.transform, "");
		messages.sprites = messages.gameObject.AddComponent<tk2dAnimatedSprite>();

		ComboManager combo = Add<ComboManager>("ComboManager", null);
		combo.comboGameObject = Obj("Combo", combo.transform);
		Clips(combo.comboGameObject, "ComboAnimation", 0.5f);
		combo.comboText = Text("ComboText", combo.comboGameObject.transform, "x00");
		combo.comboSprites = Add<tk2dAnimatedSprite>("ComboSprite", combo.comboGameObject.transform);
		combo.fadeParticles = Particles("FadeParticles", combo.transform);
		combo.comboLifeTime = 1;
		// There are five combo levels, indexed 0 to 4. Level i needs i times 5 coins and has
		// multiplier i, so level 3, Great, needs 15 coins and multiplies by 3.
		string[] comboNames = { "", "", "Good", "Great", "Awesome" };
		combo.combos = new ComboData[comboNames.Length];
		for (int i = 0; i < comboNames.Length; i++)
			combo.combos[i] = new ComboData { coinsForCombo = i * 5, comboName = comboNames[i], comboMultilpy = i };

		// The manager loads the records before the place sprite is first drawn.
		GameManager manager = Add<GameManager>("GameManager", null);
		// Keeps up to 18 records, the same limit the score screen's PlayerRecord uses.
		PlayerRecord records = Add<PlayerRecord>("PlayerRecord", null);
		records.maxRecords = 18;
		// The place sprite hangs under the inactive interface, so it wakes together with the rest
		// of the interface.
		records.placeSprite = Add<tk2dAnimatedSprite>("Place", face.transform);
		// The flag is a template. Engine.Prefab removes it and its children from the scene list,
		// so it is never woken itself and serves only as the original for copies.
		GameObject flag = Obj("Flag", null, 0, 0, 0);
		Engine.Prefab(flag);
		BoxCollider pole = flag.AddComponent<BoxCollider>();
		pole.isTrigger = true;
		// The trigger is a thin pole, 0.5 wide, 20 tall and 4 deep, spanning 10 units above and
		// below the flag's position.
		pole.size = new Vector3(0.5f, 20, 4);
		FlagData flagData = flag.AddComponent<FlagData>();
		flagData.lightParticles = Particles("FlagLight", flag.transform);
		flagData.awakeBird = Obj("AwakeBird", flag.transform);
		flagData.sleepBird = Obj("SleepBird", flag.transform);
		// The records receive the template, not a placed flag.
		records.flagObject = flagData;

		manager.gameObject.AddComponent<AudioSource>();
		manager.coinText = Text("CoinText", face.transform, "x 0");
		manager.guiScreen = face;
		manager.mobileButtons = buttons;
		manager.coinParticles = Particles("CoinParticles", manager.transform);
		manager.sparkParticles = Particles("SparkParticles", manager.transform);
		manager.coinSound = new AudioClip("coin", 0.2f);
		manager.diamondSound = new AudioClip("diamond", 0.5f);
		manager.speedBar = bar;
		manager.gameCamera = cam.transform;
		manager.playerTransform = player.transform;
		manager.player = move;
		manager.phoenixTime = 3;
		// A single PlayerRecord is shared by the manager, the movement script and, through
		// RecordScreen, the record screen.
		manager.recordManager = move.recordManager = records;
		move.manager = manager;
		// The record screen is built last because it needs the GUI camera and the shared records;
		// it starts inactive.
		manager.recordScreen = RecordScreen(gui, records);

		// Level must run after the manager and the player exist, because it stores the piece
		// manager on the manager and hangs a Destroyer under the phoenix look.
		Level(manager, move);
	}

	/// <summary>
	/// Builds the end-of-run screen under the GUI camera and returns its root, inactive. The screen
	/// has two halves. The local part shows first, with the run's texts and the save and online
	/// buttons. The online part starts hidden and holds the score table, the submit button and the
	/// share buttons. The online button keeps a reference to both halves.
	/// </summary>
	static GameObject RecordScreen(cameraMouseDownMovile gui, PlayerRecord records)
	{
		GameObject root = Obj("RecordScreen", gui.transform);
		root.SetActive(false);
		RecordScreen screen = root.AddComponent<RecordScreen>();
		screen.recordManager = records;
		screen.guiCameraScript = gui;
		screen.invisibleGUI = new GUIStyle();
		GameObject local = Obj("LocalPart", root.transform);
		screen.nameText = Add<TextMesh>("NameText", local.transform);
		screen.distanceText = Text("DistanceText", local.transform, "");
		screen.coinText = Text("CoinsText", local.transform, "");
		screen.totalScoreText = Text("PointsText", local.transform, "");
		// Save sits on the right (pixels 520 to 760) and Online on the left (40 to 280), both on
		// the bottom row.
		Button("SaveButton", local.transform, 520, 40, 240, 80).AddComponent<GoToScoreScreen>().recordManager = screen;
		RecordScreenButton toOnline = Button("OnlineButton", local.transform, 40, 40, 240, 80).AddComponent<RecordScreenButton>();
		toOnline.recordScreen = screen;
		toOnline.thisScreen = local;

		GameObject online = toOnline.onlineScoreObject = Obj("OnlinePart", root.transform);
		// The online half stays hidden even when the root is activated, because Engine.Activate
		// skips inactive children.
		online.SetActive(false);
		screen.scoreTable = online.AddComponent<crHighscores>();
		// The score table here and the high-score and leaderboard components in Demo all use the
		// same scoreUrl setting.
		screen.scoreTable.onlinePHPURL = scoreUrl;
		SubmitOnlineScore submit = Button("SubmitOnline", online.transform, 280, 160, 240, 80).AddComponent<SubmitOnlineScore>();
		submit.scoreTable = screen.scoreTable;
		// Seven league values match the seven badge textures and the seven image addresses on each
		// share button. The last value is int.MaxValue, so every int is at or below it.
		submit.leagues = new[] { 1, 3, 10, 50, 100, 200, int.MaxValue };
		submit.badges = Textures("badge", 7);
		submit.baseTexture = new Texture("badge");
		submit.badgeMesh = Add<MeshRenderer>("Badge", online.transform);
		submit.lightParticles = Particles("BadgeLight", online.transform);
		submit.rankText = Text("RankText", online.transform, "");
		Button("OnlineTable", online.transform, 280, 40, 240, 80).AddComponent<OpenOnlineTable>();
		submit.shareButtons = Obj("ShareButtons", online.transform);
		// The share buttons start hidden inside the online half.
		submit.shareButtons.SetActive(false);
		string[] names = { "Facebook", "Logout", "Twitter" };
		for (int i = 0; i < 3; i++)
		{
			// Button i sits at x 560 + 80i and y 300 - 80(i mod 2). That puts the first at
			// 560,300, the second lower at 640,220 and the third at 720,300.
			RecordScreenShareButton share = Button(names[i], submit.shareButtons.transform, 560 + 80 * i, 300 - 80 * (i % 2), 80, 60).AddComponent<RecordScreenShareButton>();
			// Button i gets enum value i, so the names array and the first three values of
			// shareButtonType pair up by position.
			share.buttonType = (shareButtonType)i;
			share.imageUrl = new string[7];
			// Every share button gets the same seven image addresses, one per badge index.
			for (int j = 0; j < 7; j++)
				share.imageUrl[j] = "http://scores.example/badge" + j + ".png";
		}
		// FindChild looks up the first and third share buttons by the names given above. If either
		// is renamed there, FindChild returns null and this line throws.
		screen.fbSpriteButton = submit.shareButtons.transform.FindChild("Facebook").gameObject.AddComponent<tk2dSprite>();
		screen.twSpriteButton = submit.shareButtons.transform.FindChild("Twitter").gameObject.AddComponent<tk2dSprite>();
		return root;
	}
}
