using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine with the game's build settings.</summary>
public abstract class Game {
	protected const float Dt = 0.02f;

	protected Game () {
		Host.Reset ();
		UnityEngine.Random.InitState (1);
		Scenes.AddGame ();
	}

	protected static T Find<T> () where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	/// <summary>Loads a scene and runs its first frames (Start, then the Start of what that spawned).</summary>
	protected static void Load (int scene) {
		Application.LoadLevel (scene);
		Run (3 * Dt);
	}

	/// <summary>Scene 0's LevelManager set to a mode (LevelManager.TYPE_*), then the scene.</summary>
	protected static LevelManager Start (int type, int scene) {
		Load (LevelManager.SELECTION_MODE_SCENE);
		LevelManager lm = Find<LevelManager> ();
		if (type == LevelManager.TYPE_CARDBOARD) lm.setTypeCardboard ();
		if (type == LevelManager.TYPE_SENSORS) lm.setTypeSensor ();
		if (type == LevelManager.TYPE_GAMEPAD) lm.setTypeGamePad ();
		Load (scene);
		return lm;
	}

	protected static void Run (float seconds) {
		Host.Run (seconds, Dt);
	}

	/// <summary>What the engine printed (sounds, logs) while the action ran.</summary>
	protected static string Output (Action action) {
		TextWriter old = Console.Out;
		StringWriter sw = new StringWriter ();
		Console.SetOut (sw);
		try { action (); } finally { Console.SetOut (old); }
		return sw.ToString ();
	}

	protected static void RunUntil (Func<bool> done, float seconds) {
		for (float t = 0; t < seconds && !done (); t += Dt) Host.Frame (Dt);
	}
}
