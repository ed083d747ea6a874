/*
 * Plays level 1 and a sheep scene built in code in each input mode, checking the player rig,
 * shooting, enemy tanks, scoring, results and the ad reward. Level goes through the selection
 * scene to set the mode on its LevelManager, then loads level 1 and sets the goal on GameControl
 * after one frame, before the frames that start play. Shots use the pad's Jump button, the
 * cardboard trigger or openFire. The player only fires again after the animation's shootOver
 * message, so Shoot sends that message itself. Coins and seen ads are read from the static
 * StatiscicsManager.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Game {
	/// <summary>Level 1 in a mode, with its goal set before the level starts.</summary>
	static GameControl Level (int type, GameControl.TypeGame goal = GameControl.TypeGame.MODE_TANK) {
		// The selection scene is passed as the scene argument, so only the mode is set here. Level
		// 1 is loaded by hand so that one frame can pass before the goal is written.
		Start (type, LevelManager.SELECTION_MODE_SCENE);
		Application.LoadLevel (LevelManager.LEVEL_1);
		Host.Frame (Dt);
		GameControl gc = Find<GameControl> ();
		// The goal is set between the first frame and the three that follow, so the rest of the
		// level start sees it.
		gc.typeGame = goal;
		Run (3 * Dt);
		return gc;
	}

	static Transform Player () {
		return Find<PlayerController> ().transform;
	}

	static GameObject Thing (string tag, Vector3 position) {
		GameObject thing = Scenes.Make (tag, null, position);
		thing.tag = tag;
		// A 3-unit box gives shots something to hit, and the tag decides how the hit counts.
		Scenes.Box (thing, new Vector3 (3, 3, 3));
		return thing;
	}

	/// <summary>Aims the player at a point and fires with the pad's Jump; the animation event re-arms.</summary>
	static string Shoot (Vector3 at) {
		Player ().LookAt (at);
		string log = Output (() => {
			Input.PressButton ("Jump");
			Host.Frame (Dt);
		});
		// The message is only sent when a player is still present.
		if (Find<PlayerController> ()) Player ().gameObject.SendMessage ("shootOver");
		return log;
	}

	static void NoTanks () {
		// Removing the tank container and the spawner keeps tanks from changing timings, lives or
		// counts.
		Object.Destroy (Find<PathList> ().TankContainer);
		Object.Destroy (Find<PathList> ().gameObject);
	}

	static void Win (GameControl gc) {
		gc.finishGame (true);
		// Results appear between 0.9 and 1.1 s after the end (see G14), so 1.1 s is enough.
		Run (1.1f);
	}

	[Fact]
	public void G10_LevelSpawnsTheModesRigAndHud () {
		foreach (int type in new[] { LevelManager.TYPE_CARDBOARD, LevelManager.TYPE_SENSORS, LevelManager.TYPE_GAMEPAD }) {
			GameControl gc = Level (type);
			// The array is indexed by the TYPE_* value. The loop never reads slot 0.
			Assert.Equal (new[] { "", "CB_GAME(Clone)", "SENSOR_GAME(Clone)", "PAD_GAME(Clone)" } [type], Player ().name);
			Assert.Same (gc.transform, Player ().parent);
			if (type == LevelManager.TYPE_CARDBOARD) {
				CB_ModeController cb = Find<CB_ModeController> ();
				// "2 5" means 2 tanks still to destroy and 5 lives. In tank mode the time text
				// stays hidden.
				Assert.Equal ("2 5", cb.tankText.GetComponent<TextMesh> ().text + " " + cb.lifeText.GetComponent<TextMesh> ().text);
				Assert.False (cb.timeText.GetComponent<MeshRenderer> ().enabled);
			} else {
				GameModeControl hud = Find<GameModeControl> ();
				Assert.Equal ("2 5", hud.enemiesText.text + " " + hud.lifeText.text);
				Assert.True (hud.enemiesText.enabled && !hud.timeText.enabled);
			}
		}
		Level (LevelManager.TYPE_GAMEPAD, GameControl.TypeGame.MODE_TIME);
		Run (45);
		// After 45 s of time mode the pad clock shows 0:15, which makes a 60 s limit. The
		// cardboard HUD shows the same 15 as plain seconds.
		Assert.Equal ("0:15", Find<GameModeControl> ().timeText.text);
		Level (LevelManager.TYPE_CARDBOARD, GameControl.TypeGame.MODE_TIME);
		Run (45);
		Assert.Equal ("15", Find<CB_ModeController> ().timeText.GetComponent<TextMesh> ().text);

		Host.Reset ();
		Scenes.AddGame ();
		// Level 1 is loaded without passing through the selection scene, so no LevelManager
		// exists. The message is printed and the pad rig is used.
		Assert.Contains ("No valid level manager found", Output (() => Load (LevelManager.LEVEL_1)));
		Assert.Equal ("PAD_GAME(Clone)", Find<GameControl> ().transform.GetChild (0).name);
	}

	[Fact]
	public void G11_AimMarkerAndShotsCountedByWhatTheyHit () {
		GameControl gc = Level (LevelManager.TYPE_GAMEPAD);
		Transform marker = Find<diana> ().transform;
		Assert.Contains ("play cannon", Shoot (new Vector3 (0, 0, 10)));
		Assert.Equal (new Vector3 (0, 0, 10), marker.position);
		Assert.True (marker.GetComponent<Renderer> ().enabled);
		// A ground shot moves the aim marker to the hit point, shows it with its up axis toward
		// the player, and leaves an AutoDestroy effect.
		Assert.True (Vector3.Distance (marker.TransformDirection (Vector3.up), (Player ().position - marker.position).normalized) < 0.01f);
		Assert.True (Find<AutoDestroy> ());

		Thing ("Untagged", new Vector3 (0, 2, 20));
		Shoot (new Vector3 (0, 2, 20));
		Run (1.1f);
		Shoot (new Vector3 (0, 50, 10));
		Assert.False (GameObject.Find ("Hit(Clone)"));
		// A shot into the sky hits nothing: no hit effect spawns and the marker is hidden.
		Assert.False (marker.GetComponent<Renderer> ().enabled);
		Thing ("Enemy", new Vector3 (10, 2, 20)).AddComponent<TankHit> ().explossion = Scenes.Prefab (new GameObject ("Boom"));
		Host.Frame (Dt);
		Shoot (new Vector3 (10, 2, 20));
		// Four shots were fired and only the last hit an Enemy, so accuracy is 1 of 4 = 25%.
		// Destroying that enemy drops the remaining tanks from 2 to 1.
		Assert.Equal (25f, gc.getLevelAccuracy ());
		Assert.Equal (1, gc.getRemainingTanks ());

		// Firing waits for the animation's shootOver.
		Player ().LookAt (new Vector3 (0, 0, 10));
		Input.PressButton ("Jump");
		Host.Frame (Dt);
		// The second press comes before shootOver and must print no cannon sound.
		Assert.DoesNotContain ("play cannon", Output (() => { Input.PressButton ("Jump"); Host.Frame (Dt); }));
	}

	[Fact]
	public void G11_CardboardTriggerAndSensorButtonFire () {
		Level (LevelManager.TYPE_CARDBOARD);
		Assert.Contains ("play cannon", Output (() => Cardboard.SDK.PullTrigger ()));
		Level (LevelManager.TYPE_SENSORS);
		Input.gyro.attitude = Quaternion.Euler (10, 0, 0);
		Run (2 * Dt);
		// Sensor mode follows the gyro: a 10 degree pitch shows on the player after two frames.
		Assert.Equal (10, Player ().eulerAngles.x, 1);
		Assert.Contains ("play cannon", Output (() => Find<PlayerController> ().openFire ()));
	}

	static Transform Tanks () {
		return Find<PathList> ().TankContainer.transform;
	}

	[Fact]
	public void G12_TankDrivesItsPathThenStopsAimsAndHitsThePlayer () {
		GameControl gc = Level (LevelManager.TYPE_GAMEPAD);
		autoTank tank = Tanks ().GetChild (0).GetComponent<autoTank> ();
		Run (1);
		// Spawned tanks start in gear 1 and have separate left and right tracks.
		Assert.Equal (1, tank.leftTrack.GearStatus);
		Assert.NotSame (tank.leftTrack, tank.rightTrack);
		RunUntil (() => tank.transform.position.x > 0, 30);
		// Once the first tank crosses x = 0, it heads about +x (80 to 100 degrees) at full speed
		// with the turret straight.
		Assert.InRange (tank.transform.eulerAngles.y, 80, 100);
		Assert.Equal (tank.maxSpeed, tank.currentVelocity, 0);
		Assert.Equal (0, tank.turret.transform.localEulerAngles.y, 0);
		RunUntil (() => gc.getLives () < 5, 40);
		// The tank stops somewhere in x 15 to 35 and hits the player once, taking lives from 5 to
		// 4. By then one or two more tanks have spawned.
		Assert.InRange (tank.transform.position.x, 15, 35);
		Assert.Equal (4, gc.getLives ());
		Assert.InRange (Tanks ().childCount, 2, 3);
		autoTank second = Tanks ().GetChild (1).GetComponent<autoTank> ();
		Assert.Same (second.transform, second.leftTrack.transform.parent);
		Run (3);
		// Three seconds later neither a ball nor a hit effect is left in the scene.
		Assert.Null (Find<Ball> ());
		Assert.Null (Find<AutoDestroy> ());
	}

	[Fact]
	public void SpawnsWaitByDifficultyAndRetryWhileTheFirstWaypointIsTaken () {
		for (int difficulty = 0; difficulty < 4; difficulty++) {
			Start (LevelManager.TYPE_GAMEPAD, LevelManager.SELECTION_MODE_SCENE);
			Application.LoadLevel (LevelManager.LEVEL_1);
			Host.Frame (Dt);
			Find<PathList> ().difficulty = difficulty;
			Host.Frame (Dt);
			// The only tank is removed one frame after the difficulty is set, and the time until
			// the next spawn is measured.
			Object.Destroy (Tanks ().GetChild (0).gameObject);
			float start = Time.time;
			RunUntil (() => Tanks ().childCount == 1, 20);
			float wait = Time.time - start;
			// Wait per difficulty: 0 waits 10 to 14 s, 1 waits 5 to 9, 2 waits 2 to 4, and 3 waits
			// exactly 1. Each bound has 0.05 s of slack for frame steps.
			Assert.InRange (wait, new[] { 10, 5, 2, 1 } [difficulty] - 0.05f, new[] { 14, 9, 4, 1 } [difficulty] + 0.05f);
		}
		Object.Destroy (Tanks ().GetChild (0).gameObject);
		positionManager first = Find<PathController> ().getFirst ().GetComponent<positionManager> ();
		first.occupied = true;
		Run (5);
		// No tank spawns for 5 s while the first waypoint is marked occupied. About a second after
		// it is freed, one appears.
		Assert.Equal (0, Tanks ().childCount);
		first.occupied = false;
		Run (1.05f);
		Assert.Equal (1, Tanks ().childCount);
	}

	/// <summary>Calls shootTarget once a frame until the tank fires, at most 500 times.</summary>
	static bool Fires (autoTank tank) {
		// Each call is one aiming step, and Output collects anything it printed.
		for (int i = 0; i < 500; i++)
			if (Output (tank.shootTarget).Contains ("play tankShot")) return true;
		return false;
	}

	[Fact]
	public void TankAimsWithHullTurretAndGunThenFires () {
		Level (LevelManager.TYPE_GAMEPAD);
		autoTank tank = Tanks ().GetChild (0).GetComponent<autoTank> ();
		MoveGun gun = tank.cannon.GetComponent<MoveGun> ();
		// Across 0/360 yaw the target is 16 degrees off, so the turret turns and the hull stays.
		tank.transform.position = new Vector3 (-3, 0, -30);
		tank.transform.eulerAngles = new Vector3 (0, 350, 0);
		Vector3 hull = tank.transform.TransformDirection (Vector3.forward);
		tank.shootTarget ();
		// The turret turned while the hull's forward axis is unchanged.
		Assert.True (tank.turret.transform.localEulerAngles.y > 0 && tank.transform.TransformDirection (Vector3.forward) == hull);
		tank.turret.transform.localEulerAngles = Vector3.zero;
		tank.transform.position = new Vector3 (0, 0, 30);
		tank.transform.eulerAngles = new Vector3 (0, 120, 0);
		tank.shootTarget ();
		// At 120 degrees the hull itself turns, so its yaw rises past 120.
		Assert.True (tank.transform.eulerAngles.y > 120);
		tank.transform.eulerAngles = new Vector3 (0, 170, 0);
		hull = tank.transform.TransformDirection (Vector3.forward);
		tank.shootTarget ();
		Assert.True (tank.turret.transform.localEulerAngles.y > 0 && tank.transform.TransformDirection (Vector3.forward) == hull);
		tank.turret.transform.localEulerAngles = new Vector3 (0, 10, 0);
		// The target is 12 units up, so the gun must rise above 10 before the tank fires.
		tank.targetPlayer = Scenes.Make ("High", null, new Vector3 (0, 12, 0));
		Assert.True (Fires (tank) && gun.curRotation > 10);
		// The tank is re-armed after that shot so the next target can fire again.
		tank.enableShooting ();
		tank.targetPlayer.transform.position = new Vector3 (0, -8, 0);
		for (int i = 0; i < 200; i++) tank.shootTarget ();
		float lowered = gun.curRotation;
		// With the target below, 200 steps lower the gun to -5 or under.
		Assert.True (lowered <= -5);
		tank.targetPlayer.transform.position = new Vector3 (0, 2, 0);
		Assert.True (Fires (tank) && gun.curRotation > lowered);
		// The call right after a shot does not fire again until enableShooting.
		Assert.DoesNotContain ("play tankShot", Output (() => tank.shootTarget ()));
		tank.tankWithMovableCannon = false;
		tank.enableShooting ();
		tank.targetPlayer.transform.position = new Vector3 (0, 12, 0);
		// With tankWithMovableCannon off, the tank still fires at the high target with the gun
		// above 10.
		Assert.True (Fires (tank) && gun.curRotation > 10);

		// Driving, the turret comes back to the hull the short way and settles within 3 degrees.
		tank.turret.transform.localEulerAngles = new Vector3 (0, 350, 0);
		for (int i = 0; i < 100; i++) tank.move ();
		Assert.InRange (Mathf.DeltaAngle (0, tank.turret.transform.localEulerAngles.y), -3, 3);
	}

	[Fact]
	public void WaypointFlagsStopTheTankOrSendItToShoot () {
		Level (LevelManager.TYPE_GAMEPAD);
		autoTank tank = Tanks ().GetChild (0).GetComponent<autoTank> ();
		GameObject[] path = Find<PathController> ().pathList;
		tank.currentVelocity = 3;
		tank.nextStop (path [1].GetComponent<Collider> ());
		Assert.Equal (3, tank.currentVelocity);
		tank.nextStop (path [0].GetComponent<Collider> ());
		// Plain path[1] leaves the speed at 3, while the level's first waypoint stops the tank.
		Assert.Equal (0, tank.currentVelocity);
		Assert.False (tank.stopShoot);
		path [1].GetComponent<positionManager> ().sectionStopShoot = true;
		tank.nextStop (path [1].GetComponent<Collider> ());
		// Setting sectionStopShoot on a waypoint sets stopShoot when the tank reaches it.
		Assert.True (tank.stopShoot);
	}

	[Fact]
	public void G13_TankHitLosesResistanceAndDiesAtZero () {
		GameControl gc = Level (LevelManager.TYPE_GAMEPAD);
		TankHit tank = Tanks ().GetChild (0).GetComponent<TankHit> ();
		tank.resistence = 2;
		tank.hit ();
		Assert.True (tank);
		// With resistance 2, the first hit leaves the tank alive. The second plays the explosion
		// and destroys it.
		Assert.Contains ("play tankExplosion", Output (() => tank.hit ()));
		Assert.False (tank);
		Assert.Equal (1, gc.getDestroyedTanks ());
		// One tank moves from remaining (2 to 1) to destroyed (0 to 1).
		Assert.Equal (1, gc.getRemainingTanks ());
		Assert.True (GameObject.Find ("TankExplosion(Clone)"));
	}

	[Fact]
	public void MoveTrackScrollsByGear () {
		Level (LevelManager.TYPE_GAMEPAD);
		MoveTrack track = Tanks ().GetChild (0).GetComponent<autoTank> ().leftTrack;
		Material material = track.GetComponent<Renderer> ().material = new Material ();
		// autoTank is removed, so only MoveTrack drives the texture.
		Object.Destroy (Tanks ().GetChild (0).GetComponent<autoTank> ());
		float[] offsets = new float[3];
		for (int gear = 0; gear < 3; gear++) {
			track.GearStatus = gear;
			track.speed = 2;
			float before = material.mainTextureOffset.y;
			Run (0.5f);
			offsets [gear] = material.mainTextureOffset.y - before;
		}
		// At speed 2 for 0.5 s, gear 0 holds still, gear 1 scrolls +1 (2 * 0.5) and gear 2 scrolls
		// -1 in y.
		Assert.Equal (new[] { 0f, 1f, -1f }, offsets, (a, b) => Mathf.Abs (a - b) < 1e-3f);
	}

	static resultsUIManager Results () {
		return Find<resultsUIManager> ();
	}

	[Fact]
	public void G14_FiveBulletsDefeatThePlayerAndTheResultsShowOnce () {
		GameControl gc = Level (LevelManager.TYPE_GAMEPAD);
		NoTanks ();
		Run (30);
		for (int i = 0; i < 5; i++) {
			// Each BULLET box costs one life, and five of them use up the starting five lives.
			Thing ("BULLET", new Vector3 (0, 2, 0));
			Host.Frame (Dt);
		}
		Assert.Equal (GameControl.GameState.DEFEAT, gc.getStatus ());
		// A defeat after 30 of 120 s pays (1 - 30/120) * 100 = 75 coins.
		int coins = (int)((1 - 30 / 120f) * 100);
		Assert.Equal (coins, StatiscicsManager.getCoins ());
		gc.finishGame (true);
		// finishGame after the defeat pays nothing more.
		Assert.Equal (coins, StatiscicsManager.getCoins ());
		Assert.Equal (30, StatiscicsManager.getGameplayTime ());
		Run (0.9f);
		Assert.Null (Results ());
		// The results screen appears between 0.9 and 1.1 s after the game ends.
		Run (0.2f);
		Assert.Equal ("RESULTS(Clone)", Results ().name);
		Assert.Equal (new[] { "DEFEATED", "0", "0:30", "0.0%", coins.ToString () }, new[] { Results ().title.text,
			Results ().tankReward.text, Results ().timeReward.text, Results ().accuracyReward.text, Results ().resultReward.text });
	}

	[Fact]
	public void G14_TimeAndTankGoalsWinAndShowTheirResults () {
		GameControl gc = Level (LevelManager.TYPE_CARDBOARD, GameControl.TypeGame.MODE_TIME);
		gc.vTime = 5;
		// With a 5 s limit, 5.1 s of time mode wins. The clock reads 0 and the spawner is removed.
		Run (5.1f);
		Assert.Equal (GameControl.GameState.VICTORY, gc.getStatus ());
		Assert.Equal (0, gc.getRemainingTime ());
		Assert.Equal ("0:00", gc.getRemainingTimeString ());
		Assert.False (Find<PathList> ());
		Run (1.1f);
		Assert.Equal ("RESULTS_CB(Clone)", Results ().name);
		Assert.Equal ("VICTORY", Results ().title.text);

		gc = Level (LevelManager.TYPE_GAMEPAD);
		gc.destroyTank ();
		Host.Frame (Dt);
		Assert.Equal (GameControl.GameState.PLAYING, gc.getStatus ());
		gc.destroyTank ();
		Host.Frame (Dt);
		// Tank mode needs both tanks shown in the HUD: the first destroyTank keeps playing and the
		// second wins.
		Assert.Equal (GameControl.GameState.VICTORY, gc.getStatus ());
	}

	[Fact]
	public void CoinsAddVictoryTimePrizeKillsAndAccuracy () {
		GameControl gc = Level (LevelManager.TYPE_GAMEPAD);
		NoTanks ();
		gc.vTank = 5;
		gc.vTime = 75;
		Assert.Equal ("1:15", gc.getRemainingTimeString ());
		gc.shootCounting (true);
		gc.shootCounting (false);
		gc.destroyTank ();
		Run (60);
		gc.finishGame (true);
		// One hit of two shots (50%), one tank destroyed and a win at 60 s of a 75 s limit must
		// pay 50 + 50 + 2 + 50 = 152 coins.
		Assert.Equal (50 + 50 + 2 + 50, gc.getEarnedCoins ());
		gc = Level (LevelManager.TYPE_GAMEPAD);
		gc.PRIZE_MAXTIME = 10;
		Run (11);
		gc.finishGame (false);
		// With PRIZE_MAXTIME 10, a loss after 11 s pays nothing.
		Assert.Equal (0, gc.getEarnedCoins ());
	}

	[Fact]
	public void G15_AfterResultsTheAdPanelOrTheStoredAction () {
		Win (Level (LevelManager.TYPE_GAMEPAD));
		// After the win, a shot aimed left of centre opens the ad panel in place of the results. A
		// shot aimed straight reloads level 1.
		Shoot (new Vector3 (-3, 2, 8));
		Assert.Null (Results ());
		Assert.True (GameObject.Find ("ADS_PANEL(Clone)"));
		Shoot (new Vector3 (0, 2, 8));
		RunUntil (() => Application.loadedLevel == LevelManager.LEVEL_1, 1);
		Assert.Equal (LevelManager.LEVEL_1, Application.loadedLevel);

		// With no rewarded ad ready, the choice runs at once: 0 goes to the stored main menu.
		GameControl gc = Level (LevelManager.TYPE_GAMEPAD);
		Object.Destroy (Find<AdsManager> ().gameObject);
		Win (gc);
		// The AdsManager was destroyed, so choice 0 runs at once.
		gc.adsPanelViewer (0);
		Assert.Null (Results ());
		RunUntil (() => Application.loadedLevel == Find<LevelManager> ().getLoadedMainMenu (), 1);
		Assert.Equal (Find<LevelManager> ().getLoadedMainMenu (), Application.loadedLevel);
	}

	[Fact]
	public void G16_AWatchedAdPaysItsGiftAndTheTenthUnlocksTheSecretLevel () {
		GameControl gc = Level (LevelManager.TYPE_SENSORS);
		// Nine ads were already seen, so the one watched here makes ten.
		for (int i = 0; i < 9; i++) StatiscicsManager.seenAds ();
		Win (gc);
		Input.gyro.attitude = Quaternion.Euler (0, 20, 0);
		Run (2 * Dt);
		Find<GameControl> ().adsPanelViewer (0);
		Host.Frame (Dt);
		AdsOfferManager offer = Find<AdsOfferManager> ();
		// getActualGift indexes the coin table. The offer must show that amount and "1" for the
		// one ad left before the secret level.
		int gift = new[] { 0, 500, 1000, 1500, 5000 } [Find<AdsManager> ().getActualGift ()];
		Assert.Equal (gift.ToString (), offer.starText.text);
		Assert.Equal ("1", offer.secretLevelText.text);
		int coins = StatiscicsManager.getCoins ();
		Find<PlayerController> ().openFire ();
		Player ().LookAt (new Vector3 (-3, 2, 8));
		Player ().gameObject.SendMessage ("shootOver");
		Find<PlayerController> ().openFire ();
		// After aiming at (-3,2,8) and re-arming with shootOver, the shot collects the gift. Seen
		// ads reach ten and the offer closes.
		Assert.Equal (coins + gift, StatiscicsManager.getCoins ());
		Assert.Equal (10, StatiscicsManager.getSeenAds ());
		Assert.False (offer);
		Run (2 * Dt);
		// Two frames later the player's yaw is back at 0, although the gyro still reads 20.
		Assert.Equal (0, Player ().eulerAngles.y, 1);
		Run (2.1f);
		finalGift shown = Find<finalGift> ();
		Assert.Equal ("secretUnlocked", shown.giftReference.GetComponent<MeshRenderer> ().material.name);
		// After 2.1 s the final gift shows the secret-unlocked material and its button.
		Assert.True (shown.buttonReference.activeSelf);

		Load (LevelManager.LEVEL_1);
		Host.Frame (Dt);
		Find<GameControl> ().adsPanelViewer (0);
		Run (2 * Dt);
		// With ten ads already seen, a later offer has no secret level object.
		Assert.False (Find<AdsOfferManager> ().secretLevelObject);
	}

	[Fact]
	public void GiftDrawPaysItsCoinsAndRedrawsOnlyWhenUnset () {
		Level (LevelManager.TYPE_GAMEPAD);
		AdsManager ads = Find<AdsManager> ();
		int[] paid = new int[5];
		// Across 40 draws, each gift drawn becomes getActualGift, and showAds pays its coins into
		// paid[gift]. The check needs all five indices to come up, including 0 paying nothing.
		for (int i = 0; i < 40; i++) {
			int gift = ads.decideGift ();
			Assert.Equal (gift, ads.getActualGift ());
			int coins = StatiscicsManager.getCoins ();
			ads.showAds ();
			paid [gift] = StatiscicsManager.getCoins () - coins;
		}
		Assert.Equal (new[] { 0, 500, 1000, 1500, 5000 }, paid);
		AdsManager fresh = new GameObject ("Ads").AddComponent<AdsManager> ();
		// A new AdsManager already holds a drawn gift in 1..4.
		Assert.InRange (fresh.getActualGift (), 1, 4);
	}

	static void SheepLevel () {
		// Builds a sheep scene: a GAME_CONTROL box at (0,6,0) and a sheep prefab tagged Enemy with
		// body, cannon and spawn point. A two-waypoint path stops at its first waypoint, and a
		// PathList4Sheep spawner holds that path and the sheep.
		GameObject player = Scenes.Make ("GAME_CONTROL", null, new Vector3 (0, 6, 0));
		Scenes.Box (player, new Vector3 (10, 10, 10), true);
		GameObject sheep = Scenes.Prefab (Scenes.Make ("Sheep"));
		sheep.tag = "Enemy";
		Scenes.Box (sheep, new Vector3 (2, 2, 3));
		autoSheep auto = sheep.AddComponent<autoSheep> ();
		auto.sheep = Scenes.Make ("Body", sheep.transform);
		auto.sheep.AddComponent<Animation> ();
		auto.auxGameObject = Scenes.Make ("Aux", sheep.transform);
		auto.cannon = Scenes.Make ("Cannon", sheep.transform, new Vector3 (0, 1, 1));
		auto.cannon.AddComponent<MoveGun> ();
		auto.spawnPoint = Scenes.Make ("Spawn", auto.cannon.transform, new Vector3 (0, 0, 1)).transform;
		auto.bulletObject = Scenes.Prefab (Scenes.Make ("Shot"));
		auto.fireEffect = Scenes.Prefab (Scenes.Make ("Flash"));
		auto.targetPlayer = player;
		auto.shootAudio = new AudioClip { name = "baa" };
		GameObject path = Scenes.Make ("PATH", null, new Vector3 (-10, 0, 20));
		GameObject corner = Scenes.Waypoint (new Vector3 (-10, 0.5f, 26));
		corner.GetComponent<positionManager> ().tankStop = true;
		path.AddComponent<PathController> ().pathList = new[] { corner, Scenes.Waypoint (new Vector3 (10, 0.5f, 26)) };
		PathList4Sheep flock = Scenes.Make ("SHEEP_MANAGER").AddComponent<PathList4Sheep> ();
		flock.pathList = new[] { path };
		// One slot in amountOfTanks for the single path.
		flock.amountOfTanks = new int[1];
		flock.levelAvailableTanks = new[] { sheep };
		flock.TankContainer = Scenes.Make ("Flock");
	}

	[Fact]
	public void G20_SheepWalkTheirPathThenStopAndShoot () {
		// Registers the builder as a scene, so loading "Sheep" sets the objects up as a level load
		// would.
		Host.AddScene ("Sheep", SheepLevel);
		Application.LoadLevel ("Sheep");
		Run (3 * Dt);
		Transform flock = GameObject.Find ("Flock").transform;
		autoSheep sheep = flock.GetChild (0).GetComponent<autoSheep> ();
		Animation walk = sheep.sheep.GetComponent<Animation> ();
		Run (1);
		Assert.Equal ("walk", walk.crossFaded);
		// The sheep's shot sound plays before the first shot clone appears, within 60 s. By then
		// the sheep stands idle between x 5 and 25, and at least one more sheep has spawned.
		Assert.Contains ("play baa", Output (() => RunUntil (() => GameObject.Find ("Shot(Clone)"), 60)));
		Assert.InRange (sheep.transform.position.x, 5, 25);
		Assert.Equal ("idle", walk.crossFaded);
		Assert.True (flock.childCount >= 2);
	}
}
