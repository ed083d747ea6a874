/*
 * Registers scene builders with Host.AddScene and, when a scene loads, builds its objects in code:
 * Make creates and places GameObjects, Add attaches components, and the builders fill the game
 * scripts' public fields with the children and assets those scripts use. Prefab deactivates an
 * object so that it serves as a template, as with the players' rigs, result panels, effects,
 * bullets and tanks. All the levels use one builder: three player rigs with HUDs, two result
 * panels, an ad offer, ground, and a tank manager with a single path and an enemy tank. Target
 * makes tagged boxes, which is how a forward raycast tells what the view is on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the game's and the demo's scenes built in code, with plain objects and only
/// the components and children that the scripts look up. Art is blank.
/// </summary>
public static class Scenes {
	/// <summary>Build settings in LevelManager's order: 0 mode, 1-2 loading, 3-4 menus, 5-12 levels, 13-14 secret.</summary>
	public static void AddGame () {
		Host.AddScene ("ModeSelection", ModeSelection);
		Host.AddScene ("Loading", () => Loading (false));
		Host.AddScene ("LoadingVR", () => Loading (true));
		Host.AddScene ("MainMenu1", Menu);
		Host.AddScene ("MainMenu2", Menu);
		// i 1 to 8 gives Level1 to Level8 and i 9 and 10 give SecretLevel1 and SecretLevel2, all
		// built by Level, so every level has the same layout.
		for (int i = 1; i <= 10; i++) {
			Host.AddScene (i <= 8 ? "Level" + i : "SecretLevel" + (i - 8), Level);
		}
	}

	public static void AddDemo () {
		Host.AddScene ("Demo1", Demo1);
		Host.AddScene ("Demo2", Demo2);
	}

	/// <summary>
	/// position is local, so with a parent it is an offset from the parent, and with no parent the
	/// object sits at the scene root.
	/// </summary>
	public static GameObject Make (string name, Transform parent = null, Vector3 position = default(Vector3)) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// An extension method, so a component can be added and set in one chained expression.
	/// </summary>
	public static T Add<T> (this GameObject go) where T : Component {
		return go.AddComponent<T> ();
	}

	/// <summary>A prefab is an inactive object; Instantiate makes active copies.</summary>
	public static GameObject Prefab (GameObject go) {
		// Returns the same object so that calls such as Prefab (Make (...)) can be nested.
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// size holds the full edge lengths; BoxCollider.Bounds halves them around the centre.
	/// </summary>
	public static BoxCollider Box (GameObject go, Vector3 size, bool trigger = false) {
		BoxCollider box = go.Add<BoxCollider> ();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// The tag doubles as the name, and the thin 2 by 2 by 0.2 box is what a forward ray hits when
	/// it looks for that tag.
	/// </summary>
	static GameObject Target (string tag, Transform parent, Vector3 position) {
		GameObject target = Make (tag, parent, position);
		target.tag = tag;
		Box (target, new Vector3 (2, 2, 0.2f));
		return target;
	}

	static TextMesh Text3D (string name, Transform parent) {
		return Make (name, parent).Add<TextMesh> ();
	}

	/// <summary>
	/// Each call makes a separate inactive template with a ParticleSystem and AutoDestroy.
	/// </summary>
	static GameObject Effect (string name) {
		GameObject effect = Make (name);
		effect.Add<ParticleSystem> ();
		effect.Add<AutoDestroy> ();
		return Prefab (effect);
	}

	static AudioClip Clip (string name) {
		// Clips carry only a name, which AudioSource prints when it plays.
		return new AudioClip { name = name };
	}

	static void ModeSelection () {
		Make ("LevelManager").Add<LevelManager> ();
		Make ("ModeButtons").Add<InitialGUIButton> ();
	}

	static void Loading (bool vr) {
		LoadSceneManager loading = Make ("LoadSceneManager").Add<LoadSceneManager> ();
		if (vr) {
			// Only one of the two text fields is set: the VR loading scene gets a TextMesh and the
			// other gets a UI Text.
			loading.loadingTextMesh = Text3D ("LoadingText", null);
		} else {
			loading.loadingText = Make ("LoadingText").Add<Text> ();
		}
	}

	static void Menu () {
		MainMenuController menu = Make ("MainMenu").Add<MainMenuController> ();
		// One inactive menu rig for each mode, each with MenuCollision. Only the sensor rig gets a
		// GyroController, so only in sensors mode does the device attitude turn the view.
		menu.CB_MAINMENU_CONTROLLER = Prefab (Make ("CB_MENU"));
		menu.CB_MAINMENU_CONTROLLER.Add<MenuCollision> ();
		menu.SENSOR_MAINMENU_CONTROLLER = Prefab (Make ("SENSOR_MENU"));
		menu.SENSOR_MAINMENU_CONTROLLER.Add<MenuCollision> ();
		menu.SENSOR_MAINMENU_CONTROLLER.Add<GyroController> ();
		menu.PAD_MAINMENU_CONTROLLER = Prefab (Make ("PAD_MENU"));
		menu.PAD_MAINMENU_CONTROLLER.Add<MenuCollision> ();
		menu.skyboxMaterial = new Material { name = "MenuSky" };

		// Unlock panel: accept and cancel buttons beside the poster's centre.
		GameObject panel = Prefab (Make ("UnlockPanel"));
		panel.tag = "unlockTag";
		panel.Add<UnlockerController> ();
		Target ("unlockTagAccept", panel.transform, new Vector3 (-0.6f, 0, 0)).Add<SpriteRenderer> ();
		Target ("unlockTagCancel", panel.transform, new Vector3 (0.6f, 0, 0)).Add<SpriteRenderer> ();
		// GetChild 0 and 1 are the accept and cancel buttons, in creation order. At their full
		// 2-unit width, boxes centred at -0.6 and 0.6 would span -1.6 to 0.4 and -0.4 to 1.6 and
		// overlap; at width 1 they span -1.1 to -0.1 and 0.1 to 1.1.
		foreach (Transform button in new[] { panel.transform.GetChild (0), panel.transform.GetChild (1) }) {
			button.GetComponent<BoxCollider> ().size = new Vector3 (1, 1, 0.2f);
		}
		GameObject noCoins = Prefab (Make ("NotEnoughCoins"));
		noCoins.Add<NotUnlockable> ();
		GameObject noGifts = Prefab (Make ("NotEnoughAds"));
		noGifts.Add<NotUnlockable> ();
		AudioClip error = Clip ("error");

		// Eight posters in a row 10 ahead; poster 0 straight ahead of the rig.
		PosterWall wall = Make ("PosterWall").Add<PosterWall> ();
		wall.posters = new GameObject[8];
		wall.posterSprites = new Sprite[8];
		// Seven locked sprites for eight posters: poster i uses slot i - 1, and poster 0 gets
		// none.
		wall.lockedPosters = new Sprite[7];
		for (int i = 0; i < 8; i++) {
			// x is 0, 2.5, ..., 17.5, so the 2-wide boxes leave gaps of 0.5, and poster 0 at x 0
			// is on the rig's forward ray.
			GameObject poster = Make ("Poster" + i, wall.transform, new Vector3 (2.5f * i, 0, 10));
			poster.tag = "VR_USER_FINGER";
			poster.Add<SpriteRenderer> ();
			Box (poster, new Vector3 (2, 3, 0.2f));
			posterController pc = poster.Add<posterController> ();
			// The unlock panel's place, 2.5 above the poster and 1 nearer the viewer.
			pc.unlockPosition = Make ("UnlockPosition", poster.transform, new Vector3 (0, 2.5f, -1));
			pc.unlockObject = panel;
			pc.notUnlockableObject = noCoins;
			pc.notUnlockableObjectGIFTS = noGifts;
			pc.errorClip = error;
			wall.posters [i] = poster;
			wall.posterSprites [i] = new Sprite { name = "poster" + i };
			if (i > 0) {
				wall.lockedPosters [i - 1] = new Sprite { name = "locked" + i };
			}
		}

		// The mode poster and the secret level sit to the left at x -5 and -10, in the same row at
		// z 10 as the poster wall.
		GameObject change = Make ("ChangeMode", null, new Vector3 (-5, 0, 10));
		change.tag = "VR_USER_FINGER";
		Box (change, new Vector3 (2, 3, 0.2f));
		// The mode poster's sprite renderer is on the same object.
		change.Add<ChangeMode> ().changePoster = change.Add<SpriteRenderer> ();

		SecretLevelController secret = Make ("SecretLevel", null, new Vector3 (-10, 0, 10)).Add<SecretLevelController> ();
		secret.secretLevelText = Text3D ("SecretText", secret.transform);
		secret.leftText = Text3D ("LeftText", secret.transform);
		secret.giftSprite = Make ("Gift", secret.transform, new Vector3 (0, 2, 0)).Add<SpriteRenderer> ();
		GameObject secretPoster = Make ("SecretPoster", secret.transform);
		secretPoster.tag = "VR_USER_FINGER";
		Box (secretPoster, new Vector3 (2, 3, 0.2f));
		secret.secretLevelPoster = secretPoster.Add<SpriteRenderer> ();
		secret.errorClip = error;
		secret.secretLevelLockImage = new Sprite { name = "secretLocked" };
		secret.secretLevelPosterImage = new Sprite { name = "secretPoster" };

		StatisticWall stats = Make ("StatisticWall").Add<StatisticWall> ();
		stats.tStars = Text3D ("Coins", stats.transform);
		stats.tTanks = Text3D ("Tanks", stats.transform);
		stats.tAccuracy = Text3D ("Accuracy", stats.transform);
		stats.tTime = Text3D ("Time", stats.transform);
		stats.tGifts = Text3D ("Gifts", stats.transform);

		GameObject music = Make ("MenuMusic");
		music.Add<AudioSource> ();
		// MenuMusicManager gets two clips to play.
		music.Add<MenuMusicManager> ().menuMusic = new[] { Clip ("menu1"), Clip ("menu2") };

		// The menu has its own ad manager and ad offer, apart from the ones each level builds.
		Make ("AdsManager").Add<AdsManager> ();
		AdsOffer (Make ("AdsOffer"));
	}

	static void AdsOffer (GameObject panel) {
		AdsOfferManager offer = panel.Add<AdsOfferManager> ();
		offer.starText = Text3D ("Stars", panel.transform);
		offer.secretLevelObject = Make ("SecretCounter", panel.transform);
		// The counter text is on the same object that the offer shows or hides as
		// secretLevelObject.
		offer.secretLevelText = offer.secretLevelObject.Add<TextMesh> ();
	}

	/// <summary>A level: the player at GAME_CONTROL (0, 2, 0) looking along +z, tanks crossing at z 36.</summary>
	static void Level () {
		// The player's anchor. The 10-unit trigger box around (0, 2, 0) spans x and z -5 to 5 and
		// y -3 to 7.
		GameControl gc = Make ("GAME_CONTROL", null, new Vector3 (0, 2, 0)).Add<GameControl> ();
		Box (gc.gameObject, new Vector3 (10, 10, 10), true);
		// One set of effect templates is shared by all three rigs.
		GameObject fire = Effect ("CannonFire"), hit = Effect ("Hit"), groundHit = Effect ("GroundHit");
		gc.padGame = PlayerRig ("PAD_GAME", fire, hit, groundHit);
		gc.sensorGame = PlayerRig ("SENSOR_GAME", fire, hit, groundHit);
		// Only the sensor rig follows the gyroscope.
		gc.sensorGame.Add<GyroController> ();
		gc.cardboardGame = PlayerRig ("CB_GAME", fire, hit, groundHit);
		gc.typeGame = GameControl.TypeGame.MODE_TANK;
		gc.vTank = 2;
		gc.vTime = 60;

		// Cardboard HUD on TextMeshes, the others on UI texts.
		CB_ModeController cb = gc.cardboardGame.Add<CB_ModeController> ();
		cb.tankImage = Make ("TankImage", gc.cardboardGame.transform);
		cb.tankText = Make ("TankText", gc.cardboardGame.transform);
		cb.timeImage = Make ("TimeImage", gc.cardboardGame.transform);
		cb.timeText = Make ("TimeText", gc.cardboardGame.transform);
		cb.lifeText = Make ("LifeText", gc.cardboardGame.transform);
		// Each cardboard HUD part gets a MeshRenderer and a TextMesh, and Hud reads the TextMesh
		// of tankText and lifeText.
		foreach (GameObject part in new[] { cb.tankImage, cb.tankText, cb.timeImage, cb.timeText, cb.lifeText }) {
			part.Add<MeshRenderer> ();
			part.Add<TextMesh> ();
		}
		// The pad and sensor rigs share one UI layout, which Hud reads through GameModeControl.
		foreach (GameObject rig in new[] { gc.padGame, gc.sensorGame }) {
			GameModeControl hud = rig.Add<GameModeControl> ();
			hud.enemiesText = Make ("EnemiesText", rig.transform).Add<Text> ();
			hud.tankImage = Make ("TankImage", rig.transform).Add<Image> ();
			hud.timeText = Make ("TimeText", rig.transform).Add<Text> ();
			hud.timeImage = Make ("TimeImage", rig.transform).Add<Image> ();
			hud.lifeText = Make ("LifeText", rig.transform).Add<Text> ();
			hud.lifeImage = Make ("LifeImage", rig.transform).Add<Image> ();
		}

		// Both result panels sit at (0, 2, 8), 8 ahead of the player at eye height, with RESTART 3
		// to the left and CONTINUE at the centre, so a straight-ahead view aims at CONTINUE.
		gc.UICardboard = ResultUI ("RESULTS_CB");
		gc.UINonCardboard = ResultUI ("RESULTS");
		// The ad panel takes the same spot, with SKIP_ADS at the centre and ADS 3 to the left.
		GameObject adsPanel = Prefab (Make ("ADS_PANEL", null, new Vector3 (0, 2, 8)));
		AdsOffer (adsPanel);
		Target ("ADS", adsPanel.transform, new Vector3 (-3, 0, 0));
		Target ("SKIP_ADS", adsPanel.transform, Vector3.zero);
		gc.adsPanelPref = adsPanel;
		gc.finalGiftResult = Gift ();
		Make ("AdsManager").Add<AdsManager> ();

		// Centred at y -0.5 with height 1, the ground spans y -1 to 0, so its top is at y 0, and
		// it is 400 wide each way.
		GameObject ground = Make ("Ground", null, new Vector3 (0, -0.5f, 0));
		ground.tag = "Terrain";
		Box (ground, new Vector3 (400, 1, 400));

		GameObject manager = Make ("TANK_MANAGER");
		gc.levelTankManager = manager;
		PathList paths = manager.Add<PathList> ();
		GameObject path = Make ("PATH", null, new Vector3 (-20, 0, 30));
		// The tank stops at the corner, turns in place, crosses the view and stops to aim at the end.
		GameObject corner = Waypoint (new Vector3 (-20, 0.5f, 36));
		corner.GetComponent<positionManager> ().tankStop = true;
		path.Add<PathController> ().pathList = new[] { corner, Waypoint (new Vector3 (20, 0.5f, 36)) };
		paths.pathList = new[] { path };
		// One entry, to match the single path.
		paths.amountOfTanks = new int[1];
		// The enemy template gets GAME_CONTROL as the object it targets.
		paths.levelAvailableTanks = new[] { Prefab (Tank ("Tank", gc.gameObject)) };
		paths.TankContainer = Make ("TankContainer");
	}

	/// <summary>
	/// A waypoint is a positionManager with a unit trigger box.
	/// </summary>
	public static GameObject Waypoint (Vector3 position) {
		GameObject point = Make ("Waypoint", null, position);
		point.Add<positionManager> ();
		Box (point, Vector3.one, true);
		return point;
	}

	static GameObject PlayerRig (string name, GameObject fire, GameObject hit, GameObject groundHit) {
		// Each rig is inactive until the game enables one. Its spawn point is 0.5 below and 1
		// ahead of the rig, and the diana child gets a reference back to the rig.
		GameObject rig = Prefab (Make (name));
		rig.Add<Animator> ();
		PlayerController player = rig.Add<PlayerController> ();
		player.spawnPoint = Make ("SpawnPoint", rig.transform, new Vector3 (0, -0.5f, 1));
		player.fireEffect = fire;
		player.hitEffect = hit;
		player.groundHitEffect = groundHit;
		player.cannonClip = Clip ("cannon");
		player.diana = Make ("Diana", rig.transform);
		player.diana.Add<MeshRenderer> ();
		player.diana.Add<diana> ().player = rig;
		return rig;
	}

	static GameObject ResultUI (string name) {
		// Inactive, at (0, 2, 8) in front of the player.
		GameObject ui = Prefab (Make (name, null, new Vector3 (0, 2, 8)));
		resultsUIManager results = ui.Add<resultsUIManager> ();
		results.title = Text3D ("Title", ui.transform);
		results.resultReward = Text3D ("Coins", ui.transform);
		results.tankReward = Text3D ("Tanks", ui.transform);
		results.timeReward = Text3D ("Time", ui.transform);
		results.accuracyReward = Text3D ("Accuracy", ui.transform);
		Target ("RESTART", ui.transform, new Vector3 (-3, 0, 0));
		Target ("CONTINUE", ui.transform, Vector3.zero);
		return ui;
	}

	static GameObject Gift () {
		// Inactive, at the same spot as the result panels.
		GameObject gift = Prefab (Make ("GIFT", null, new Vector3 (0, 2, 8)));
		finalGift fg = gift.Add<finalGift> ();
		fg.renderer = gift.Add<MeshRenderer> ();
		fg.smallGiftPoster = new Material { name = "gift500" };
		fg.mediumGiftPoster = new Material { name = "gift1000" };
		fg.largeGiftPoster = new Material { name = "gift1500" };
		fg.specialGiftPoster = new Material { name = "gift5000" };
		fg.unlockPoster = new Material { name = "secretUnlocked" };
		fg.giftReference = Make ("GiftPoster", gift.transform);
		fg.giftReference.Add<MeshRenderer> ();
		fg.buttonReference = Make ("GiftButton", gift.transform);
		return gift;
	}

	/// <summary>
	/// A tank: hull box, LeftTrack/RightTrack, Turret > Cannon > SpawnPoint in front of the hull.
	/// An enemy (target given) gets autoTank and TankHit; a demo tank gets MoveTank.
	/// </summary>
	public static GameObject Tank (string name, GameObject target) {
		GameObject tank = Make (name);
		// Raising the centre by 1.5 puts the 3 by 3 by 5 hull box from y 0 to 3 above the tank's
		// origin and from -2.5 to 2.5 along z.
		Box (tank, new Vector3 (3, 3, 5)).center = new Vector3 (0, 1.5f, 0);
		MoveTrack[] tracks = new MoveTrack[2];
		for (int i = 0; i < 2; i++) {
			GameObject track = Make (i == 0 ? "LeftTrack" : "RightTrack", tank.transform, new Vector3 (i == 0 ? -1.2f : 1.2f, 0.5f, 0));
			// Each track gets its own Material, so MoveTrack scrolls the texture offset of each
			// track separately.
			track.Add<MeshRenderer> ().material = new Material { name = "track" };
			tracks [i] = track.Add<MoveTrack> ();
		}
		GameObject turret = Make ("Turret", tank.transform, new Vector3 (0, 2, 0));
		turret.Add<MoveTurret> ();
		GameObject cannon = Make ("Cannon", turret.transform, new Vector3 (0, 0, 0.5f));
		cannon.Add<MoveGun> ();
		// The spawn point is 2 up and 0.5 + 3 = 3.5 ahead of the hull's origin, 1 beyond the front
		// of the hull box, while the turret and cannon are unturned.
		Transform spawn = Make ("SpawnPoint", cannon.transform, new Vector3 (0, 0, 3)).transform;

		// Each tank builds its own inactive Ball template with a BULLET tag and a 0.2 trigger box.
		GameObject ball = Prefab (Make ("Ball"));
		ball.tag = "BULLET";
		Box (ball, new Vector3 (0.2f, 0.2f, 0.2f), true);
		Ball b = ball.Add<Ball> ();
		b.ExploPtcl = Effect ("Explosion");
		b.audioHit = Clip ("ballHit");

		// A null target gives false, so Demo1 and Demo2 get tanks driven by the keyboard and not
		// enemies.
		if (target) {
			tank.tag = "Enemy";
			autoTank auto = tank.Add<autoTank> ();
			auto.spawnPoint = spawn;
			auto.bulletObject = ball;
			auto.fireEffect = Effect ("TankFire");
			auto.targetPlayer = target;
			auto.tankWithMovableCannon = true;
			auto.cannon = cannon;
			auto.turret = turret;
			auto.shootAudio = Clip ("tankShot");
			TankHit hit = tank.Add<TankHit> ();
			hit.explossion = Effect ("TankExplosion");
			hit.selfExplossion = Clip ("tankExplosion");
		} else {
			MoveTank drive = tank.Add<MoveTank> ();
			drive.leftTrack = tracks [0];
			drive.rightTrack = tracks [1];
			// The turret and gun scripts are found on the children made above.
			drive.turret = turret.GetComponent<MoveTurret> ();
			drive.gun = cannon.GetComponent<MoveGun> ();
			drive.spawnPoint = spawn;
			drive.bulletObject = ball;
			drive.fireEffect = Effect ("TankFire");
			drive.shootAudio = Clip ("tankShot");
		}
		return tank;
	}

	static void Demo1 () {
		GameObject tank = Tank ("DemoTank", null);
		// The camera starts 5 up and 10 behind the tank and follows it with SmoothFollow.
		GameObject camera = Make ("Camera", null, new Vector3 (0, 5, -10));
		camera.Add<SmoothFollow> ().target = tank.transform;
		camera.Add<ShowFps> ();
		Make ("Demo1").Add<Demo1Ctl> ();
	}

	static void Demo2 () {
		Demo2Ctl demo = Make ("Demo2").Add<Demo2Ctl> ();
		// The three demo tanks are only templates, for Demo2Ctl to show.
		demo.tankList = new[] { Prefab (Tank ("TankA", null)), Prefab (Tank ("TankB", null)), Prefab (Tank ("TankC", null)) };
	}
}
