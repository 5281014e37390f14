// GameScene's level: the piece pool and its pieces with their pickups, obstacles and enemies,
// the enemy pool, the record flags' start trigger, and the scenery.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Every piece runs 24 units from its origin toward negative x, and its end point is placed at
	/// that far end.
	/// </summary>
	const float PieceLength = 24;

	/// <summary>
	/// The box gets the given width and height; its depth is always 2 units.
	/// </summary>
	static BoxCollider Box(GameObject go, float w, float h, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, 2);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Builds a pickup template: a 0.6-unit trigger with a Pickups script of the given type and
	/// coin value. Engine.Prefab removes it from the scene, so only its copies ever wake.
	/// </summary>
	static GameObject Pickup(string name, PickUpType type, int coins)
	{
		GameObject go = Obj(name, null);
		Engine.Prefab(go);
		Box(go, 0.6f, 0.6f, true);
		go.AddComponent<MeshRenderer>();
		Pickups p = go.AddComponent<Pickups>();
		p.typeOfPickup = type;
		p.coins = coins;
		return go;
	}

	// An enemy's kill box, which pays its coins to a dashing player or phoenix.
	static Pickups Enemy(GameObject go, GameObject root)
	{
		// A 1-unit trigger worth 5 coins. rootObject is the frog for the frog's dead area, the
		// plant for its mouth, and the object itself for pooled enemies.
		Box(go, 1, 1, true);
		Pickups p = go.AddComponent<Pickups>();
		p.typeOfPickup = PickUpType.Enemy;
		p.coins = 5;
		p.rootObject = root;
		return p;
	}

	/// <summary>
	/// Builds one level piece of the given kind, 0 to 5, at the origin. Every kind gets a
	/// five-marker coin row, one item spawner and a camera-offset trigger. Kind picks the extras: 1
	/// adds a crate, 2 a frog, 3 a plant, 4 a surprise bug and 5 three diamond spawners; kind 0
	/// adds none. items needs at least four entries in the order Level builds them.
	/// </summary>
	static GameObject Piece(string name, GameObject[] items, int kind)
	{
		GameObject piece = Obj(name, null, 0, 0, 0);
		MeshRenderer look = piece.AddComponent<MeshRenderer>();
		look.size = new Vector3(PieceLength, 12, 2);
		// The look spans x -24 to 0 and y -1 to 11, covering the whole piece.
		look.center = new Vector3(-PieceLength / 2, 5, 0);
		PieceManager pieceManager = piece.AddComponent<PieceManager>();
		pieceManager.thisEndPoint = Obj("endPoint", piece.transform, -PieceLength, 0, 0).transform;
		pieceManager.pickUpRoot = Obj("Pickups", piece.transform);
		Transform pickups = pieceManager.pickUpRoot.transform;
		// The row sits at the piece's origin, so the marker positions below are also their offsets
		// from the piece.
		SlowItemSpawner row = Obj("CoinRow", pickups).AddComponent<SlowItemSpawner>();
		row.itemToSpawn = items[0];
		row.pieceManager = pieceManager;
		for (int i = 0; i < 5; i++)
			Obj("Marker", row.transform, -4 - i, 1 + kind % 3, 0);
		// Even kinds get the fruit template (items[1]) here, and odd kinds get the diamond
		// (items[2]).
		Obj("Item", pickups, -12, 3, 0).AddComponent<ItemSpawner>().itemToSpawn = items[1 + kind % 2];
		if (kind == 1)
		{
			GameObject crate = Obj("Crate", piece.transform, -18, 1, 0);
			crate.tag = "Destructible";
			Box(crate, 1, 2, false);
			// The crate drops items[3], the debris template.
			crate.AddComponent<Desctructible>().spawnObject = items[3];
		}
		if (kind == 2)
			Frog(piece.transform);
		if (kind == 3)
			Plant(piece.transform);
		if (kind == 4)
			Bug(piece.transform, items);
		if (kind == 5)
			for (int i = 0; i < 3; i++)
				Obj("Item", pickups, -16 - 2 * i, 2, 0).AddComponent<ItemSpawner>().itemToSpawn = items[2];
		// A 12-unit-tall trigger at x -20 whose new offset carries the kind as its y, so kind 3
		// gives (0, 3, -30).
		Box(Obj("CameraOffset", piece.transform, -20, 5, 0), 1, 12, true).gameObject.AddComponent<CameraOffset>().newOffset = new Vector3(0, kind, -30);
		return piece;
	}

	/// <summary>
	/// piece.position.x is 0 while Level builds, so the frog stands on the ground at x -18. Its
	/// trigger is offset 3 units and covers x -18 to -12 and y 0 to 2. The start point and the
	/// tongue both begin at the frog, at y 0.5.
	/// </summary>
	static void Frog(Transform piece)
	{
		GameObject go = Obj("Frog", piece, piece.position.x - 18, 0, 0);
		Box(go, 6, 2, true).center = new Vector3(3, 1, 0);
		Clips(go, "idle", -1f, "lick", 0.5f, "die", 0.5f);
		Frog frog = go.AddComponent<Frog>();
		frog.startPoint = Obj("StartPoint", go.transform, go.transform.position.x, 0.5f, 0).transform;
		frog.tounge = Obj("Tongue", go.transform, go.transform.position.x, 0.5f, 0).transform;
		frog.toungeObject = Add<MeshFilter>("TongueMesh", go.transform);
		// Gives the tongue mesh four vertices, all at the origin.
		frog.toungeObject.mesh.vertices = new Vector3[4];
		frog.rightOfset = new Vector3(0.3f, 0, 0);
		// The kill box sits on a child and names the frog as its root; deadArea keeps that child's
		// collider.
		frog.deadArea = Enemy(Obj("DeadArea", go.transform), go).GetComponent<BoxCollider>();
		// A solid 4 by 1 block, 8 units up and directly above the frog, parented to the piece.
		Box(Obj("Ceiling", piece, go.transform.position.x, 8, 0), 4, 1, false);
	}

	/// <summary>
	/// Like the frog, the plant stands at x -18. Its 6 by 4 trigger, centred 3 right and 1 up,
	/// covers x -18 to -12 and y 0 to 4.
	/// </summary>
	static void Plant(Transform piece)
	{
		GameObject go = Obj("Plant", piece, piece.position.x - 18, 1, 0);
		Box(go, 6, 4, true).center = new Vector3(3, 1, 0);
		Plant plant = go.AddComponent<Plant>();
		// Keeps the Animation that Clips returns; idle and bite loop, and die plays once.
		plant.animations = Clips(go, "idle", -1f, "bite", -0.6f, "die", 0.5f);
		plant.aimBone = Obj("Head", go.transform).transform;
		// The mouth's kill box names the plant as its root.
		Enemy(Obj("Mouth", go.transform), go);
	}

	/// <summary>
	/// The bug is a solid box tagged Destructible, like the crate. It holds one copy each of the
	/// coin, fruit and diamond templates, parented to it and moved onto it.
	/// </summary>
	static void Bug(Transform piece, GameObject[] items)
	{
		GameObject go = Obj("SurpriseBug", piece, piece.position.x - 18, 1, 0);
		go.tag = "Destructible";
		Box(go, 1, 2, false);
		SurpriseBug bug = go.AddComponent<SurpriseBug>();
		bug.bugGameObject = Obj("Bug", go.transform);
		bug.animations = Obj("BugLook", go.transform);
		Clips(bug.animations, "idle", -1f, "explode", 0.5f);
		bug.hitParticles = Particles("BugParticles", go.transform);
		bug.spawneableObjects = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Instantiate first places each copy at its template's position; the next two lines
			// reparent it under the bug and move it onto the bug.
			bug.spawneableObjects[i] = (GameObject)Object.Instantiate(items[i]);
			bug.spawneableObjects[i].transform.parent = go.transform;
			bug.spawneableObjects[i].transform.position = go.transform.position;
		}
	}

	/// <summary>
	/// Builds everything the level uses. The pickup templates come first because the pieces and the
	/// bug copy or point at them.
	/// </summary>
	static void Level(GameManager manager, PlayerMovement move)
	{
		// Index 0 is the coin (1 coin), 1 the fruit, 2 the diamond (10 coins) and 3 the debris
		// that crates drop; Piece relies on this order.
		GameObject[] items = { Pickup("Coin", PickUpType.Coin, 1), Pickup("Fruit", PickUpType.Fruit, 0), Pickup("Diamond", PickUpType.Diamond, 10), Obj("Debris", null) };
		items[2].AddComponent<DiamondHelpers>().rotateSpeed = 90;
		// The debris object also becomes a template, like the pickups.
		Engine.Prefab(items[3]);
		// The Destroyer box is a child of the phoenix look, one unit further along z, so it is
		// active only while the phoenix look is.
		Box(Obj("Destroyer", move.phoenixGameObject.transform, 0, 0.5f, 1), 0.6f, 0.6f, false).gameObject.AddComponent<Destroyer>();

		EnemyManager enemies = Add<EnemyManager>("EnemyManager", null);
		// Four pooled enemies: indices 0 and 1 are birds and 2 and 3 are floating enemies. All are
		// parked at y -100, below the ground.
		GameObject[] pool = enemies.enemiesArea1 = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject enemy = pool[i] = Obj(i < 2 ? "BirdEnemy" : "FloatingEnemy", null, 0, -100, 0);
			enemy.AddComponent<MeshRenderer>();
			enemy.AddComponent<EnemyManagerObject>();
			// Each enemy is its own kill box and its own root.
			Enemy(enemy, enemy);
			if (i < 2)
			{
				Clips(enemy, "fly", -0.5f, "dive", 0.5f, "die", 0.5f);
				Bird bird = enemy.AddComponent<Bird>();
				bird.heightTolerance = 0.5f;
				bird.flySpeed = 3;
				bird.shotSpeed = 15;
				bird.mesh = enemy.GetComponent<MeshRenderer>();
				// The bird is finished, so the floating-enemy setup is skipped.
				continue;
			}
			Clips(enemy, "die", 0.5f);
			FloatingEnemy floating = enemy.AddComponent<FloatingEnemy>();
			floating.frequency = 2;
			floating.lenght = 1;
			floating.speed = 3;
			floating.enemyMesh = enemy.GetComponent<MeshRenderer>();
		}
		enemies.maxTimeCall = 6;
		enemies.minTimeCall = 2;
		enemies.maxTimeDecay = 0.25f;

		LevelPieceManager pieces = manager.pieceManager = Add<LevelPieceManager>("PieceManager", null);
		pieces.homeEndPoint = Obj("HomeEndPoint", pieces.transform, -10, 0, 0).transform;
		pieces.piecesPerDificulty = 2;
		// Nine pieces with kinds i mod 6, that is 0 to 5 and then 0, 1 and 2 again, so the first
		// three kinds appear twice.
		pieces.levelPieces = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			pieces.levelPieces[i] = Piece("Piece" + i, items, i % 6);
			// The pieces start inactive in the scene.
			pieces.levelPieces[i].SetActive(false);
		}
		// The reward piece is kind 5, the three-diamond variant, and is flagged as not a level
		// piece.
		pieces.rewardPiece = Piece("RewardPiece", items, 5);
		pieces.rewardPiece.SetActive(false);
		pieces.rewardPiece.GetComponent<PieceManager>().isLevelPiece = false;
		// The spawn trigger stands at x -2, just past the player's start at x 0 in the negative-x
		// direction the pieces run.
		Box(Obj("SpawnFirstPiece", null, -2, 5, 0), 1, 12, true).gameObject.AddComponent<SpawnFirstPiece>().manager = pieces;

		// The backdrop sits 30 units back on z, the same offset its CameraLook is given.
		GameObject backdrop = Obj("Backdrop", null, 0, 3, -30);
		backdrop.AddComponent<CameraLook>().cameraOffset = new Vector3(0, 3, -30);
		Add<MeshRenderer>("Sky", backdrop.transform).gameObject.AddComponent<BgPlane>().targetCam = manager.gameCamera;
		BGTextureScroll clouds = Add<MeshRenderer>("Clouds", backdrop.transform).gameObject.AddComponent<BGTextureScroll>();
		clouds.Speed = new Vector2(0.05f, 0);
		Add<MeshRenderer>("Water", backdrop.transform).gameObject.AddComponent<SimpleSpriteAnimator>().animationSpeed = 0.1f;
	}
}
