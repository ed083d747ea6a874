/*
 * Tests drive the game's menu flow end to end through a simulated host: choosing a control mode,
 * loading scenes, the back key, the menu rig for each mode, the poster wall with its unlock
 * panels, the statistics store and the secret level. Each test loads a scene directly or calls
 * Start with a control type and a scene. It then steps frames with Run, Host.Frame or RunUntil,
 * and asserts on Application.loadedLevel, component state, StatiscicsManager values and the log
 * text captured by Output. The helpers InMenu, Poster and Select are shared by most tests.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game {
	/// <summary>
	/// The loading scene can end on either main menu index, so tests use this as their RunUntil
	/// stop condition. G1 reads back which one was chosen through getLoadedMainMenu.
	/// </summary>
	static bool InMenu () {
		return Application.loadedLevel == LevelManager.MAIN_MENU_1 || Application.loadedLevel == LevelManager.MAIN_MENU_2;
	}

	/// <summary>
	/// Poster index i corresponds to level i. G6 unlocks level 1, selects Poster(1) and lands in
	/// LEVEL_2, and G7 buys level 1 through the same poster.
	/// </summary>
	static GameObject Poster (int i) {
		return Find<PosterWall> ().getPoster (i);
	}

	/// <summary>Turns the menu rig to a target and presses the pad's Jump.</summary>
	static void Select (Transform target) {
		// Aiming the rig puts the target on the rig's look line, so the press acts on it. Callers
		// that expect a scene change then wait with RunUntil.
		Find<MenuCollision> ().transform.LookAt (target.position);
		Input.PressButton ("Jump");
		Host.Frame (Dt);
	}

	[Fact]
	public void G1_ModeChoiceGoesThroughItsLoadingSceneAndKeepsTheFirstLevelManager () {
		// Mode 3 sets the gamepad type and goes through scene 1, "Loading". Mode 1 sets cardboard
		// and goes through scene 2, "LoadingVR".
		Load (LevelManager.SELECTION_MODE_SCENE);
		LevelManager first = Find<LevelManager> ();
		string log = Output (() => {
			Find<InitialGUIButton> ().selectGameMode (3);
			RunUntil (InMenu, 1);
		});
		Assert.Contains ("[scene 1 Loading]", log);
		Assert.True (InMenu ());
		Assert.Equal (LevelManager.TYPE_GAMEPAD, first.getTypeGame ());
		Assert.Equal (Application.loadedLevel, first.getLoadedMainMenu ());

		Load (LevelManager.SELECTION_MODE_SCENE);
		// Unity's bool conversion is false for a destroyed object. Together with Assert.Same, this
		// shows that reloading the selection scene keeps the first LevelManager instead of adding
		// a second one.
		Assert.True (first);
		Assert.Same (first, Find<LevelManager> ());
		// Mode 2 is checked only for the type it stores; the test does not wait for a scene
		// afterwards.
		Find<InitialGUIButton> ().selectGameMode (2);
		Assert.Equal (LevelManager.TYPE_SENSORS, first.getTypeGame ());
		log = Output (() => {
			Find<InitialGUIButton> ().selectGameMode (1);
			RunUntil (InMenu, 1);
		});
		Assert.Contains ("[scene 2 LoadingVR]", log);
		Assert.Equal (LevelManager.TYPE_CARDBOARD, first.getTypeGame ());
	}

	[Fact]
	public void G2_BackKeyHeldForFramesMakesOneChange () {
		Load (LevelManager.SELECTION_MODE_SCENE);
		Find<LevelManager> ().loadMainMenu ();
		RunUntil (InMenu, 1);
		int menu = Application.loadedLevel;
		Load (LevelManager.LEVEL_2);
		// Holding Escape for half a second from a level moves back exactly one step, to the menu
		// it came from. A new press is needed for each further step.
		Input.SetKey (KeyCode.Escape, true);
		Run (0.5f);
		Assert.Equal (menu, Application.loadedLevel);
		Input.SetKey (KeyCode.Escape, false);
		Input.SetKey (KeyCode.Escape, true);
		Run (0.5f);
		Assert.Equal (LevelManager.SELECTION_MODE_SCENE, Application.loadedLevel);
		Assert.False (Host.Quitted);
		Input.SetKey (KeyCode.Escape, false);
		// A third press, made in the selection scene, quits instead of loading anything.
		Input.SetKey (KeyCode.Escape, true);
		Host.Frame (Dt);
		Assert.True (Host.Quitted);
	}

	[Fact]
	public void G3_LoadingSceneLoadsTheTargetOrAMenuAndCountsDots () {
		LevelManager lm = Start (LevelManager.TYPE_GAMEPAD, LevelManager.SELECTION_MODE_SCENE);
		lm.loadLevel (LevelManager.LEVEL_3);
		RunUntil (() => Application.loadedLevel == LevelManager.LEVEL_3, 1);
		Assert.Equal (LevelManager.LEVEL_3, Application.loadedLevel);
		// After arriving, the stored target is cleared to NO_SCENE_TO_LOAD. Entering the loading
		// scene afterwards therefore falls back to a main menu.
		Assert.Equal (LevelManager.NO_SCENE_TO_LOAD, lm.getSceneToLoad ());
		// No target stored: a main menu, through the loading scene again.
		Application.LoadLevel (LevelManager.NO_VR_LOAD_SCENE);
		RunUntil (InMenu, 1);
		Assert.True (InMenu ());

		// A target outside the build settings keeps the loading scene, which counts dots.
		foreach (int type in new[] { LevelManager.TYPE_GAMEPAD, LevelManager.TYPE_CARDBOARD }) {
			// The second pass switches to cardboard, so the VR loading scene's TextMesh is read
			// instead of the UI Text.
			if (type == LevelManager.TYPE_CARDBOARD) lm.setTypeCardboard ();
			// Scene 99 is outside the build settings, so the loading scene never leaves and its
			// dot animation can be sampled.
			lm.loadSmothScene (99);
			Host.Frame (Dt);
			string shown = "";
			for (int i = 0; i < 5; i++) {
				// Samples are taken at 1.05, 1.55, 2.05, 2.55 and 3.05 seconds. The expected
				// string shows one dot added every half second after the first second, wrapping to
				// none after three.
				Run (i == 0 ? 1.05f : 0.5f);
				shown += (type == LevelManager.TYPE_CARDBOARD ? Find<LoadSceneManager> ().loadingTextMesh.text : Find<LoadSceneManager> ().loadingText.text) + "|";
			}
			Assert.Equal ("Loading|Loading.|Loading..|Loading...|Loading|", shown);
		}
	}

	[Fact]
	public void G4_MenuSpawnsTheModesRigAndPlaysMusic () {
		foreach (int type in new[] { LevelManager.TYPE_CARDBOARD, LevelManager.TYPE_SENSORS, LevelManager.TYPE_GAMEPAD }) {
			string log = Output (() => Start (type, LevelManager.MAIN_MENU_1));
			Transform rig = Find<MenuCollision> ().transform;
			// The array is indexed by the type value, so it assumes cardboard, sensors and gamepad
			// are 1, 2 and 3; slot 0 is unused.
			Assert.Equal (new[] { "", "CB_MENU(Clone)", "SENSOR_MENU(Clone)", "PAD_MENU(Clone)" } [type], rig.name);
			// Cardboard and sensor rigs are parented under MainMenuController; the pad rig is not.
			Assert.Equal (type != LevelManager.TYPE_GAMEPAD, rig.parent == Find<MainMenuController> ().transform);
			Assert.Equal ("MenuSky", RenderSettings.skybox.name);
			AudioSource music = Find<MenuMusicManager> ().GetComponent<AudioSource> ();
			Assert.Equal (0.4f, music.volume);
			Assert.Contains ("play " + music.clip.name, log);
		}
		Host.Reset ();
		Scenes.AddGame ();
		// Without a LevelManager the menu only logs a message and spawns no rig.
		Assert.Contains ("NO LEVEL MANAGER FOUND", Output (() => Load (LevelManager.MAIN_MENU_2)));
		Assert.Null (Find<MenuCollision> ());
	}

	[Fact]
	public void G5_PosterWallShowsLockedAndUnlockedPosters () {
		Start (LevelManager.TYPE_GAMEPAD, LevelManager.MAIN_MENU_1);
		Assert.Equal ("poster0", Poster (0).GetComponent<SpriteRenderer> ().sprite.name);
		// Poster 0 starts unlocked; poster 3 shows its locked sprite until coins are added and
		// level 3 is unlocked. updatePosterWall must be called to re-read the lock state.
		Assert.Equal ("locked3", Poster (3).GetComponent<SpriteRenderer> ().sprite.name);
		StatiscicsManager.addCoins (5000);
		StatiscicsManager.unLockLevel (3);
		Find<PosterWall> ().updatePosterWall ();
		Assert.Equal ("poster3", Poster (3).GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void G6_PadHighlightsTurnsAndSelects () {
		Start (LevelManager.TYPE_GAMEPAD, LevelManager.MAIN_MENU_1);
		Assert.Equal (Color.yellow, Poster (0).GetComponent<SpriteRenderer> ().color);
		Assert.Equal (Color.white, Poster (1).GetComponent<SpriteRenderer> ().color);
		Input.SetAxis ("Horizontal", 1);
		Run (0.2f);
		Input.SetAxis ("Horizontal", 0);
		// Full right input for 0.2 s turns the rig about 10 degrees, that is about 50 degrees per
		// second, checked to one decimal place.
		Assert.Equal (10, Find<MenuCollision> ().transform.eulerAngles.y, 1);
		StatiscicsManager.addCoins (1000);
		StatiscicsManager.unLockLevel (1);
		Select (Poster (1).transform);
		RunUntil (() => Application.loadedLevel == LevelManager.LEVEL_2, 1);
		Assert.Equal (LevelManager.LEVEL_2, Application.loadedLevel);

		Load (LevelManager.MAIN_MENU_1);
		Select (Find<ChangeMode> ().transform);
		RunUntil (() => Application.loadedLevel == LevelManager.SELECTION_MODE_SCENE, 1);
		Assert.Equal (LevelManager.SELECTION_MODE_SCENE, Application.loadedLevel);
	}

	[Fact]
	public void G6_CardboardTriggerAndSensorButtonSelect () {
		Start (LevelManager.TYPE_CARDBOARD, LevelManager.MAIN_MENU_1);
		// The cardboard rig starts facing poster 0, so a trigger pull alone loads LEVEL_1.
		Cardboard.SDK.PullTrigger ();
		RunUntil (() => Application.loadedLevel == LevelManager.LEVEL_1, 1);
		Assert.Equal (LevelManager.LEVEL_1, Application.loadedLevel);

		Start (LevelManager.TYPE_SENSORS, LevelManager.MAIN_MENU_1);
		// A gyro yaw of -26.6 degrees turns the sensor rig onto ChangeMode, which is highlighted
		// yellow within two frames.
		Input.gyro.attitude = Quaternion.Euler (0, -26.6f, 0);
		Run (2 * Dt);
		Assert.Equal (Color.yellow, Find<ChangeMode> ().getRenderer ().color);
		Find<MenuCollision> ().selectLevel ();
		RunUntil (() => Application.loadedLevel == LevelManager.SELECTION_MODE_SCENE, 1);
		Assert.Equal (LevelManager.SELECTION_MODE_SCENE, Application.loadedLevel);
	}

	[Fact]
	public void G7_BuyALevelThroughItsPanel () {
		Start (LevelManager.TYPE_GAMEPAD, LevelManager.MAIN_MENU_1);
		StatiscicsManager.addCoins (1500);
		Select (Poster (1).transform);
		Select (Poster (1).transform);
		// The unlock panel is added as the poster's second child and carries the unlockTag tag.
		Assert.Equal (2, Poster (1).transform.childCount);
		Transform panel = Poster (1).transform.GetChild (1);
		Assert.Equal ("unlockTag", panel.tag);

		for (int i = 0; i < 2; i++) {
			Find<MenuCollision> ().transform.LookAt (panel.GetChild (i).position);
			Host.Frame (Dt);
			// Aiming at the first button highlights it yellow; the second button turns red when
			// aimed at.
			Assert.Equal (i == 0 ? Color.yellow : Color.red, panel.GetChild (i).GetComponent<SpriteRenderer> ().color);
		}
		Select (panel.GetChild (0));
		Assert.False (panel);
		// Accepting destroys the panel and spends 1000 of the 1500 coins. It also updates the
		// poster sprite and the coin count on the statistic wall.
		Assert.Equal (500, StatiscicsManager.getCoins ());
		Assert.True (StatiscicsManager.getLevelLock (1));
		Assert.Equal ("poster1", Poster (1).GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("500", Find<StatisticWall> ().tStars.text);

		Select (Poster (2).transform);
		panel = Poster (2).transform.GetChild (1);
		// With only 500 coins left, poster 2 gets a NotEnoughCoins panel instead of an unlock
		// panel.
		Assert.Equal ("NotEnoughCoins(Clone)", panel.name);
		StatiscicsManager.addCoins (2000);
		Select (Poster (2).transform);
		// After the coins are added, a new panel appears as child 2 beside the refusal. Its second
		// button removes it without buying, so the child count falls back to 2 and level 2 stays
		// locked.
		Select (Poster (2).transform.GetChild (2).GetChild (1));
		Assert.Equal (2, Poster (2).transform.childCount);
		Assert.False (StatiscicsManager.getLevelLock (2));
	}

	[Fact]
	public void PosterRefusalsNameTheMissingAdsBeforeCoinsAndGoAfterThreeSeconds () {
		Start (LevelManager.TYPE_GAMEPAD, LevelManager.MAIN_MENU_1);
		posterController poster = Poster (4).GetComponent<posterController> ();
		StatiscicsManager.addCoins (10000);
		GameObject refusal = null;
		// Poster 4 is refused for missing ads even with 10000 coins, and the refusal plays the
		// error sound.
		Assert.Contains ("play error", Output (() => refusal = poster.createUnlocker ()));
		Assert.Equal ("NotEnoughAds(Clone)", refusal.name);
		Host.Frame (Dt);
		// The refusal still exists just under three seconds after it appears and is gone just
		// after.
		Run (2.9f);
		Assert.True (refusal);
		Run (0.2f);
		Assert.False (refusal);
		StatiscicsManager.seenAds ();
		Assert.Equal ("UnlockPanel(Clone)", poster.createUnlocker ().name);
	}

	[Fact]
	public void G8_StatisticsAreStoredAndShown () {
		Start (LevelManager.TYPE_GAMEPAD, LevelManager.SELECTION_MODE_SCENE);
		// With zero time the string is unpadded, "0:0". In the same format 125 s is "2:05", and
		// 125 + 485 = 610 s is "10:10".
		Assert.Equal ("0:0", StatiscicsManager.getGameplayTimeString ());
		StatiscicsManager.addCoins (1500);
		StatiscicsManager.addDestroyedTanks (3);
		// The arguments (3, 1) yield 33.33%, one in three, shown with two decimals.
		StatiscicsManager.updateAccuracy (3, 1);
		StatiscicsManager.addGameplayTime (125);
		StatiscicsManager.seenAds ();
		Load (LevelManager.MAIN_MENU_1);
		StatisticWall wall = Find<StatisticWall> ();
		Assert.Equal (new[] { "1500", "3", "33.33%", "2:05", "1" },
			new[] { wall.tStars.text, wall.tTanks.text, wall.tAccuracy.text, wall.tTime.text, wall.tGifts.text });
		StatiscicsManager.addGameplayTime (485);
		Assert.Equal ("10:10", StatiscicsManager.getGameplayTimeString ());
	}

	[Fact]
	public void UnlockChecksAdsBeforeCoinsAndFirstRunSetUpRunsOnce () {
		StatiscicsManager.initialConfiguration ();
		Assert.True (StatiscicsManager.getLevelLock (0));
		Assert.False (StatiscicsManager.getLevelLock (7));
		StatiscicsManager.addCoins (20000);
		// Level 5 is refused with 20000 coins and no ads, and the refusal spends nothing.
		Assert.False (StatiscicsManager.unLockLevel (5));
		StatiscicsManager.seenAds ();
		StatiscicsManager.seenAds ();
		Assert.False (StatiscicsManager.unLockLevel (6));
		Assert.Equal (20000, StatiscicsManager.getCoins ());
		Assert.True (StatiscicsManager.unLockLevel (5));
		// Unlocking level 5 costs all 20000 coins.
		Assert.Equal (0, StatiscicsManager.getCoins ());
		// A second initialConfiguration keeps the earlier unlock and the ad count, so first-run
		// setup does not reset them.
		StatiscicsManager.initialConfiguration ();
		Assert.True (StatiscicsManager.getLevelLock (5));
		Assert.Equal (2, StatiscicsManager.getSeenAds ());
	}

	[Fact]
	public void G9_SecretLevelBlinksUntilTenAdsThenLoads () {
		Start (LevelManager.TYPE_GAMEPAD, LevelManager.MAIN_MENU_1);
		SecretLevelController secret = Find<SecretLevelController> ();
		// Before ten ads the secret text shows the ads needed and the poster shows its locked
		// sprite.
		Assert.Equal ("10", secret.secretLevelText.text);
		Assert.Equal ("secretLocked", secret.secretLevelPoster.sprite.name);
		Transform poster = secret.secretLevelPoster.transform;
		// The first child tagged VR_USER_FINGER is the poster; a later one is not.
		Scenes.Make ("Decoy", secret.transform).tag = "VR_USER_FINGER";
		// Re-running MenuCollision's Start makes it pick up the decoy, so the test can show that
		// the first tagged child is the one still selected.
		Find<MenuCollision> ().gameObject.SendMessage ("Start");
		Assert.Contains ("play error", Output (() => Select (poster)));
		Assert.Equal (Color.red, secret.secretLevelText.color);
		// A second press during the red blink plays no sound; the text returns to white by 1.2 s.
		Assert.DoesNotContain ("play error", Output (() => Select (poster)));
		Run (1.2f);
		Assert.Equal (Color.white, secret.secretLevelText.color);

		for (int i = 0; i < 10; i++) StatiscicsManager.seenAds ();
		Load (LevelManager.MAIN_MENU_1);
		secret = Find<SecretLevelController> ();
		Assert.Equal ("SECRET LEVEL", secret.secretLevelText.text);
		Assert.Equal ("secretPoster", secret.secretLevelPoster.sprite.name);
		Select (secret.secretLevelPoster.transform);
		RunUntil (() => Application.loadedLevel >= LevelManager.LEVEL_SECRET_1, 1);
		// Selecting the unlocked poster loads one of the two secret levels.
		Assert.Contains (Application.loadedLevel, new[] { LevelManager.LEVEL_SECRET_1, LevelManager.LEVEL_SECRET_2 });
	}
}
