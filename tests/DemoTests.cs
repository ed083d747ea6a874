/*
 * Drives the demo scenes and demo-only scripts frame by frame, then checks what they show, move,
 * spawn and print. The constructor clears the engine that the Game constructor filled with the
 * game's scenes and adds the demo scenes instead, so the tests load Demo1 as index 0 and Demo2 as
 * index 1. Input goes through Click, which presses a GUI button and then runs two frames, and
 * through Hold, which keeps a key down for a span of simulated time. Console output is captured
 * with Output, and Unity's overloaded bool tells whether an object has been destroyed.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DemoTests : Game {
	public DemoTests () {
		// The Game constructor has already run and added the game's scenes, so resetting again
		// empties the scene list before the demo scenes are added.
		Host.Reset ();
		Scenes.AddDemo ();
	}

	static void Click (string button) {
		GUI.Click (button);
		// The frames run for 2 * Dt = 0.04 s so that whatever the click starts, such as a level
		// load, is in place before the caller asserts.
		Run (2 * Dt);
	}

	static void Hold (KeyCode key, float seconds) {
		Input.SetKey (key, true);
		Run (seconds);
		// The key is released without running another frame, so the last frame the game saw still
		// had it held.
		Input.SetKey (key, false);
	}

	[Fact]
	public void D1_Demo1ButtonsAndKeyHelp () {
		Application.LoadLevel ("Demo1");
		// Three frames let the scene's Start run, and then the Start of the objects it spawned, as
		// Load in Game does.
		Run (3 * Dt);
		Assert.Contains ("Arraow : Tank Move, A,D Turret Move, W,S : Gun Move, Space : Fire", GUI.texts);
		// The console is captured during the click, and the reload must print scene index 0 with
		// the name Demo1.
		Assert.Contains ("[scene 0 Demo1]", Output (() => Click ("Reload This Demo")));
		Click ("Go to Demo2");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void D2_Demo2StepsThroughTheTanksWithWrapAround () {
		Application.LoadLevel ("Demo2");
		Run (3 * Dt);
		Transform tank = Find<MoveTank> ().transform;
		Assert.Equal ("TankA(Clone)", tank.name);
		Assert.Equal (new Vector3 (153, 0, 141.2f), tank.position);
		Assert.Equal (185, tank.eulerAngles.y, 2);
		Assert.Contains ("TankA(Clone)  (1/3)", GUI.texts);
		Click ("<==");
		// A destroyed Unity object converts to false, so this shows the first tank was removed
		// when the selection moved.
		Assert.False (tank);
		// Stepping back from 1/3 wraps to the last of three tanks. The next ==> wraps forward to
		// 1/3 again.
		Assert.Contains ("TankC(Clone)  (3/3)", GUI.texts);
		Click ("==>");
		Assert.Contains ("TankA(Clone)  (1/3)", GUI.texts);
		Click ("==>");
		Assert.Equal ("TankB(Clone)", Find<MoveTank> ().name);
		// Only one MoveTank sits under the current tank object, so switching tanks does not pile
		// up copies.
		Assert.Single (Object.FindObjectOfType<Demo2Ctl> ().currentTankObj.GetComponentsInChildren<MoveTank> ());
		Click ("Go to Demo1");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void D3_KeysDriveTheTankTurretGunAndFire () {
		Application.LoadLevel ("Demo1");
		Run (3 * Dt);
		MoveTank tank = Find<MoveTank> ();
		Input.SetKey (KeyCode.UpArrow, true);
		Run (1);
		// Up arrow puts both tracks in gear 1. After 1 s the tank is near z = 5, which is about 5
		// units per second forward.
		Assert.Equal (new[] { 1, 1 }, new[] { tank.leftTrack.GearStatus, tank.rightTrack.GearStatus });
		Input.SetKey (KeyCode.UpArrow, false);
		Assert.Equal (5, tank.transform.position.z, 1);
		Input.SetKey (KeyCode.RightArrow, true);
		Run (1);
		// Right arrow shifts only the right track to gear 2. One second of this yaws the hull to
		// 15 degrees.
		Assert.Equal (new[] { 1, 2 }, new[] { tank.leftTrack.GearStatus, tank.rightTrack.GearStatus });
		Input.SetKey (KeyCode.RightArrow, false);
		Assert.Equal (15, tank.transform.eulerAngles.y, 1);
		// The left track reads gear 2 while Down is held. One frame after release, the right track
		// is back in gear 0.
		Hold (KeyCode.DownArrow, Dt);
		Assert.Equal (2, tank.leftTrack.GearStatus);
		Run (Dt);
		Assert.Equal (0, tank.rightTrack.GearStatus);

		Hold (KeyCode.A, 1);
		// One second of A leaves the local yaw at 340, which is -20 degrees. One second of D
		// brings it back, and DeltaAngle maps 360 to 0 for the check.
		Assert.Equal (340, tank.turret.transform.localEulerAngles.y, 1);
		Hold (KeyCode.D, 1);
		Assert.Equal (0, Mathf.DeltaAngle (0, tank.turret.transform.localEulerAngles.y), 1);
		Hold (KeyCode.W, 4);
		// Four seconds of W is enough for the gun to reach its stop near 45 degrees. Four seconds
		// of S reaches the stop near -5 degrees.
		Assert.InRange (tank.gun.curRotation, 45, 45.3f);
		Hold (KeyCode.S, 4);
		Assert.InRange (tank.gun.curRotation, -5.3f, -5);

		// One frame of Space prints the shot sound and creates a Ball. Within 2.1 s the ball is
		// gone and an explosion clone is in the scene.
		Assert.Contains ("play tankShot", Output (() => Hold (KeyCode.Space, Dt)));
		Assert.True (Find<Ball> ());
		Run (2.1f);
		Assert.False (Find<Ball> ());
		Assert.True (GameObject.Find ("Explosion(Clone)"));
	}

	[Fact]
	public void D4_SheepPreviewButtonsCrossFadeBothSheep () {
		c preview = new GameObject ("Preview").AddComponent<c> ();
		preview.sheep = new GameObject ("Sheep").AddComponent<Animation> ().gameObject;
		preview.sheep2 = new GameObject ("Sheep2").AddComponent<Animation> ().gameObject;
		// The two arrays are paired by index: button i must cross-fade clip i on both sheep.
		string[] buttons = { "Idle/Eating", "Look Right", "Look Left", "Jump", "Walk", "Run" };
		string[] clips = { "idle", "lookRight", "lookLeft", "jump", "walk", "run" };
		for (int i = 0; i < buttons.Length; i++) {
			Click (buttons [i]);
			Assert.Equal (clips [i], preview.sheep.GetComponent<Animation> ().crossFaded);
			Assert.Equal (clips [i], preview.sheep2.GetComponent<Animation> ().crossFaded);
			// The first three buttons expect a time scale of 1 and the rest 1.5. For example, i =
			// 3 ("Jump") expects 1.5.
			Assert.Equal (i < 3 ? 1 : 1.5f, Time.timeScale);
		}
	}

	[Fact]
	public void D5_FpsDisplayReportsEachSecondAndGoesWhenDisabled () {
		ShowFps fps = new GameObject ("Fps").AddComponent<ShowFps> ();
		// No text exists at 0.9 s. By 1.1 s one exists, so the first report comes at about one
		// second.
		Run (0.9f);
		Assert.Null (Find<GUIText> ());
		Run (0.2f);
		GUIText text = Find<GUIText> ();
		// The format is frame time in ms with one decimal, then FPS with two decimals.
		Assert.Matches (new Regex (@"^\d+\.\dms \d+\.\d\dFPS$"), text.text);
		Assert.NotEqual (HideFlags.None, text.gameObject.hideFlags);
		fps.enabled = false;
		// Disabling the component destroys the text's object, which then reads as false.
		Assert.False (text.gameObject);
	}

	[Fact]
	public void D6_CameraEasesBehindAndAboveItsTarget () {
		SmoothFollow follow = Scenes.Make ("Camera", null, new Vector3 (0, 0, -30)).AddComponent<SmoothFollow> ();
		// With no target set, the camera keeps its starting position.
		Run (1);
		Assert.Equal (new Vector3 (0, 0, -30), follow.transform.position);
		follow.target = Scenes.Make ("Tank", null, new Vector3 (5, 0, 5)).transform;
		Run (5);
		// After 5 s the camera sits 5 above and 10 behind the target at (5,0,5), which is
		// (5,5,-5), and its forward axis points at the target.
		Assert.True (Vector3.Distance (new Vector3 (5, 5, -5), follow.transform.position) < 0.01f);
		Assert.True (Vector3.Distance ((follow.target.position - follow.transform.position).normalized,
			follow.transform.TransformDirection (Vector3.forward)) < 0.01f);
	}
}
