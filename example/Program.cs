/*
 * Runs the game without a player, or the tank demo when the first argument is "demo". Main reads
 * the mode (pad by default), builds the game's scenes through Scenes, and advances play with
 * Host.Frame steps of Dt. It picks a mode, enters level 1 from the menu, fires at each enemy that
 * crosses the view until the results appear, then leaves by CONTINUE and SKIP_ADS and prints the
 * stored coins and tanks. Player, Looking, Press and Hud find the current rig and its HUD on each
 * call, and Press chooses its input by the static mode that Main sets first.
 */
using System;
using UnityEngine;

/// <summary>
/// The engine's part: builds the scenes, runs frames and plays as a user would with the mode's
/// controls (pad, cardboard, sensors), or drives the tank demo (demo).
/// </summary>
public static class Program {
	/// <summary>
	/// Each step is 0.02 seconds, 50 frames per second of game time, so RunUntil's 5-second limit
	/// is about 250 frames.
	/// </summary>
	const float Dt = 0.02f;
	static string mode;

	public static void Main (string[] args) {
		// Any first argument other than "cardboard", "sensors" or "demo" plays as pad:
		// selectGameMode gets 3 and Press uses the Jump button.
		mode = args.Length > 0 ? args [0] : "pad";
		// A fixed seed makes UnityEngine.Random give the same sequence on every run.
		UnityEngine.Random.InitState (1);
		if (mode == "demo") {
			Demo ();
			return;
		}
		Scenes.AddGame ();
		Application.LoadLevel (LevelManager.SELECTION_MODE_SCENE);
		// One frame after LoadLevel, so the mode-selection scene is in place before its
		// InitialGUIButton is looked up.
		Host.Frame (Dt);
		// The mode button's onClick.
		UnityEngine.Object.FindObjectOfType<InitialGUIButton> ().selectGameMode (mode == "cardboard" ? 1 : mode == "sensors" ? 2 : 3);
		// Either main menu counts, since the game may load MainMenu1 or MainMenu2.
		RunUntil (() => Application.loadedLevel == LevelManager.MAIN_MENU_1 || Application.loadedLevel == LevelManager.MAIN_MENU_2, 5);
		Host.Run (0.5f, Dt);
		if (mode == "sensors") {
			// Turning the device turns the view; turning it back looks at the level-1 poster again.
			Input.gyro.attitude = Quaternion.Euler (0, 30, 0);
			Host.Frame (Dt);
			Console.WriteLine ("gyro turned: view yaw " + Player ().eulerAngles.y.ToString ("f0"));
			Input.gyro.attitude = Quaternion.identity;
			Host.Frame (Dt);
		}
		// Scenes puts poster 0 straight ahead of the rig, so the forward ray hits a VR_USER_FINGER
		// box if the view faces forward.
		Console.WriteLine ("level-1 poster under the view: " + (Looking ("VR_USER_FINGER") ? "yes" : "no"));
		Press ();
		RunUntil (() => Application.loadedLevel == LevelManager.LEVEL_1, 5);
		Host.Frame (Dt);

		// Fire at each tank that crosses the view, until the results show.
		float nextHud = 1;
		// fired holds the Time.time of the shot in progress, or -1 when there is none. shootOver
		// is sent 0.3 seconds after a shot, and only then may the next one fire, so at most one
		// shot is pending at a time.
		float fired = -1;
		// The loop stops when a resultsUIManager exists or after 120 seconds of level time, about
		// 6000 frames.
		while (!UnityEngine.Object.FindObjectOfType<resultsUIManager> () && Time.timeSinceLevelLoad < 120) {
			if (Time.timeSinceLevelLoad >= nextHud) {
				Console.WriteLine ("HUD " + Hud ());
				nextHud += 1;
			}
			if (fired >= 0 && Time.time - fired > 0.3f) {
				Player ().gameObject.SendMessage ("shootOver");
				fired = -1;
			}
			if (fired < 0 && Looking ("Enemy")) {
				Press ();
				fired = Time.time;
			}
			Host.Frame (Dt);
		}
		// One more frame after the results object appears, before its texts are read.
		Host.Frame (Dt);
		resultsUIManager results = UnityEngine.Object.FindObjectOfType<resultsUIManager> ();
		Console.WriteLine (string.Format ("RESULTS {0}: tanks {1}, time {2}, accuracy {3}, coins {4}", results.title.text,
			results.tankReward.text, results.timeReward.text, results.accuracyReward.text, results.resultReward.text));
		// Ends a shot that may still be pending from the loop, so the rig can aim at the result
		// buttons.
		Player ().gameObject.SendMessage ("shootOver");

		// CONTINUE, then SKIP_ADS on the ad offer, back to the main menu.
		foreach (string target in new[] { "CONTINUE", "SKIP_ADS" }) {
			Console.WriteLine ("shoot " + target + ": " + (Looking (target) ? "aimed" : "missed"));
			Press ();
			Host.Frame (Dt);
			// After CONTINUE the scene may change, and Player returns null when neither a
			// PlayerController nor a MenuCollision exists.
			if (Player ()) {
				Player ().gameObject.SendMessage ("shootOver");
			}
		}
		RunUntil (() => Application.loadedLevel == LevelManager.MAIN_MENU_1 || Application.loadedLevel == LevelManager.MAIN_MENU_2, 5);
		Console.WriteLine ("coins " + StatiscicsManager.getCoins () + ", destroyed tanks " + StatiscicsManager.getDestroyedTanks ());
	}

	/// <summary>
	/// A PlayerController exists only in a level and MenuCollision only in a menu, so the level rig
	/// comes first and the menu rig is the fallback.
	/// </summary>
	static Transform Player () {
		MonoBehaviour player = UnityEngine.Object.FindObjectOfType<PlayerController> ();
		if (!player) {
			player = UnityEngine.Object.FindObjectOfType<MenuCollision> ();
		}
		return player ? player.transform : null;
	}

	/// <summary>
	/// The ray starts at the rig's position. The box collider that holds that point, such as the
	/// GAME_CONTROL trigger around the level player, is skipped by Raycast, so the first box in
	/// front is the one that gets tested.
	/// </summary>
	static bool Looking (string tag) {
		RaycastHit hit;
		return Physics.Raycast (Player ().position, Player ().TransformDirection (Vector3.forward), out hit) && hit.transform.tag == tag;
	}

	/// <summary>The mode's fire / select control: pad Jump, the Cardboard trigger, or the rig's UI button.</summary>
	static void Press () {
		if (mode == "cardboard") {
			Cardboard.SDK.PullTrigger ();
		} else if (mode == "sensors") {
			// In sensors mode there is no button: in a level the rig fires directly, and in a menu
			// MenuCollision selects what it looks at.
			PlayerController player = UnityEngine.Object.FindObjectOfType<PlayerController> ();
			if (player) {
				player.openFire ();
			} else {
				UnityEngine.Object.FindObjectOfType<MenuCollision> ().selectLevel ();
			}
		} else {
			Input.PressButton ("Jump");
		}
	}

	/// <summary>
	/// The pad and sensor rigs carry GameModeControl with UI texts; if none is found, the cardboard
	/// rig's TextMesh HUD is read.
	/// </summary>
	static string Hud () {
		GameModeControl hud = UnityEngine.Object.FindObjectOfType<GameModeControl> ();
		if (hud) {
			return "tanks " + hud.enemiesText.text + ", lives " + hud.lifeText.text;
		}
		CB_ModeController cb = UnityEngine.Object.FindObjectOfType<CB_ModeController> ();
		return "tanks " + cb.tankText.GetComponent<TextMesh> ().text + ", lives " + cb.lifeText.GetComponent<TextMesh> ().text + " (cardboard)";
	}

	/// <summary>
	/// done is checked before each frame, so a condition already true runs no frame. Otherwise
	/// frames run until it holds or seconds have passed, e.g. 5 seconds gives about 250 frames.
	/// </summary>
	static void RunUntil (Func<bool> done, float seconds) {
		for (float t = 0; t < seconds && !done (); t += Dt) {
			Host.Frame (Dt);
		}
	}

	static void Demo () {
		Scenes.AddDemo ();
		Application.LoadLevel ("Demo1");
		Host.Frame (Dt);
		// Two frames before GUI.texts is read.
		Host.Frame (Dt);
		Console.WriteLine ("Demo1 shows: " + string.Join (" | ", GUI.texts));
		// Each key is held for one second of Host.Run. At MoveTank's speed 5 and rotationSpeed 15,
		// UpArrow moves the hull about 5 units forward and RightArrow turns it about 15 degrees,
		// with the tracks in opposite gears.
		foreach (KeyCode key in new[] { KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.A, KeyCode.W }) {
			Input.SetKey (key, true);
			Host.Run (1, Dt);
			Input.SetKey (key, false);
		}
		Transform tank = UnityEngine.Object.FindObjectOfType<MoveTank> ().transform;
		Console.WriteLine (string.Format ("tank at {0}, yaw {1:f0}, turret {2:f0}, gun {3:f0}", tank.position,
			tank.eulerAngles.y, tank.Find ("Turret").localEulerAngles.y, tank.GetComponentsInChildren<MoveGun> () [0].curRotation));
		// MoveTank fires on GetKeyDown, so holding Space for three seconds fires on the press and
		// not on every frame.
		Input.SetKey (KeyCode.Space, true);
		Host.Run (3, Dt);
		Input.SetKey (KeyCode.Space, false);
		Console.WriteLine ("FPS display: " + UnityEngine.Object.FindObjectOfType<GUIText> ().text);
		GUI.Click ("Go to Demo2");
		Host.Run (0.1f, Dt);
		Console.WriteLine ("Demo2 shows: " + GUI.texts [0]);
		// Each click gets two frames before the first GUI text is read.
		foreach (string button in new[] { "==>", "==>", "<==" }) {
			GUI.Click (button);
			Host.Run (2 * Dt, Dt);
			Console.WriteLine (button + " shows: " + GUI.texts [0]);
		}
	}
}
