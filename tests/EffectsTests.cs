/*
 * Exercises the ambient controller, artillery, level creator and the particle-demo scripts by
 * building objects in code and stepping frames. Script adds a component to an inactive object and
 * runs the setup callback before reactivating it, so fields are filled before Awake runs, as a
 * scene load would fill them. Prefab turns a new object into a prefab through Scenes, and the code
 * under test instantiates it, so each result is found by its "(Clone)" name. Random is seeded with
 * 1 by the Game constructor, which keeps the draws in the random-range checks the same from run to
 * run.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectsTests : Game {
	static GameObject Prefab (string name) {
		return Scenes.Prefab (new GameObject (name));
	}

	/// <summary>Adds a script to an inactive object, so its fields are set before Awake, as a scene load does.</summary>
	static T Script<T> (GameObject go, System.Action<T> setup) where T : Component {
		go.SetActive (false);
		T script = go.AddComponent<T> ();
		setup (script);
		go.SetActive (true);
		return script;
	}

	/// <summary>
	/// Puts an AmbientController at (1,0,1) with two lights, two skyboxes and prefabs for rain,
	/// rain audio and music. One frame then runs so the chosen ambient and rain have been applied
	/// before the caller asserts.
	/// </summary>
	static AmbientController Ambient (int ambient, int rain) {
		AmbientController a = Script<AmbientController> (Scenes.Make ("Ambient", null, new Vector3 (1, 0, 1)), c => {
			c.lights = new[] { new GameObject ("Light0").AddComponent<Light> (), new GameObject ("Light1").AddComponent<Light> () };
			c.skyboxes = new[] { new Material { name = "sky0" }, new Material { name = "sky1" } };
			c.ambient = ambient;
			c.rain = rain;
			c.smallRain = Prefab ("SmallRain");
			c.hardRain = Prefab ("HardRain");
			c.rainSoftAudio = Prefab ("SoftAudio");
			// Both rain audio prefabs carry an AudioSource, so a spawned clone can be checked for
			// loop and volume.
			c.rainSoftAudio.AddComponent<AudioSource> ();
			c.rainHardAudio = Prefab ("HardAudio");
			c.rainHardAudio.AddComponent<AudioSource> ();
			c.musicManager = Prefab ("Music");
		});
		Host.Frame (Dt);
		return a;
	}

	[Fact]
	public void G17_AmbientLightsOneLightSetsItsSkyAndRains () {
		// Ambient 1 must switch on only lights[1] and set skyboxes[1]. Small rain spawns as the
		// controller's first child, 10 units above it at (1,10,1).
		AmbientController a = Ambient (1, AmbientController.RAIN_SMALL);
		Assert.True (a.lights [1].gameObject.activeSelf && !a.lights [0].gameObject.activeSelf);
		Assert.Equal ("sky1", RenderSettings.skybox.name);
		Transform rain = a.transform.GetChild (0);
		Assert.Equal ("SmallRain(Clone)", rain.name);
		Assert.Equal (new Vector3 (1, 10, 1), rain.position);
		AudioSource audio = GameObject.Find ("SoftAudio(Clone)").GetComponent<AudioSource> ();
		// The soft rain sound loops at half volume.
		Assert.True (audio.loop && audio.volume == 0.5f);
		Assert.True (GameObject.Find ("Music(Clone)"));

		a.setAmbient (2);
		// Indices 2 and -1 are out of range for two lights. The assertion expects light 1 and sky1
		// to stay in place.
		a.setAmbient (-1);
		Assert.True (a.lights [1].gameObject.activeSelf && RenderSettings.skybox.name == "sky1");
		a.setRaining (AmbientController.RAIN_DEACTIVATED);
		a.setRaining (AmbientController.RAIN_HARD);
		// No frame runs between the two calls. The count is read at once, and the hard rain clone
		// must be at child index 1.
		Assert.Equal (2, a.transform.childCount);
		Assert.Equal ("HardRain(Clone)", a.transform.GetChild (1).name);
		Assert.True (GameObject.Find ("HardAudio(Clone)"));

		// With RANDOM_AMBIENT, the controller draws the ambient in 0..2 and the rain in 0..4.
		a = Ambient (AmbientController.RANDOM_AMBIENT, 0);
		Assert.InRange (a.ambient, 0, 2);
		Assert.InRange (a.rain, 0, 4);
	}

	[Fact]
	public void G18_ArtilleryStrikesTheGroundAndReschedulesAfterAMiss () {
		ArtillaryControl gun = Scenes.Make ("Artillery").AddComponent<ArtillaryControl> ();
		// A 10 by 10 area and a fixed 1 s interval make the strike time and the strike point
		// checkable.
		gun.xSize = gun.zSize = 10;
		gun.freqMin = gun.freqMax = 1;
		gun.artillaryFX_fire = Prefab ("Fire");
		gun.artillaryFX_smoke = Prefab ("Smoke");
		gun.artillaryAUDIO1 = new AudioClip { name = "boom1" };
		gun.artillaryAUDIO2 = new AudioClip { name = "boom2" };
		Host.Frame (Dt);
		// After its first frame the gun stands at height 100.
		Assert.Equal (100, gun.transform.position.y);
		Run (1.05f);
		// The first strike finds no ground, so no fire spawns, yet another strike follows a second
		// later.
		Assert.Null (GameObject.Find ("Fire(Clone)"));
		GameObject ground = Scenes.Make ("Ground", null, new Vector3 (0, -0.5f, 0));
		// The box is centred at y = -0.5 with height 1, so its top is at y = 0. The strike must
		// land there, within ±10 in x and z, with fire and smoke at the same point.
		Scenes.Box (ground, new Vector3 (100, 1, 100));
		Assert.Contains ("play boom", Output (() => Run (1)));
		Vector3 hit = GameObject.Find ("Fire(Clone)").transform.position;
		Assert.True (hit.y == 0 && Mathf.Abs (hit.x) <= 10 && Mathf.Abs (hit.z) <= 10);
		Assert.Equal (hit, GameObject.Find ("Smoke(Clone)").transform.position);

		gun = Scenes.Make ("Artillery").AddComponent<ArtillaryControl> ();
		Host.Frame (Dt);
		// A gun left with its default fields uses 15 to 30 as its interval after the first frame.
		Assert.Equal (new[] { 15f, 30f }, new[] { gun.freqMin, gun.freqMax });
	}

	[Fact]
	public void G19_LevelCreatorSpawnsItsEnvironmentInAwake () {
		// No frame runs here: the environment clone must already exist straight after Awake.
		Script<LevelCreator> (new GameObject ("Creator"), c => c.LevelEnvironment = Prefab ("Environment"));
		Assert.True (GameObject.Find ("Environment(Clone)"));
	}

	[Fact]
	public void E1_AutoDestructWaitsForChildParticlesThenDestroysOrDeactivates () {
		// One pass destroys the effect and the other only deactivates it. The same timing applies
		// to both.
		foreach (bool onlyDeactivate in new[] { false, true }) {
			GameObject fx = Script<CFX_AutoDestructShuriken> (new GameObject ("Fx"), c => {
				c.OnlyDeactivate = onlyDeactivate;
				c.gameObject.AddComponent<ParticleSystem> ();
				// The child system lasts 2 s, so the effect must wait for it. It is still active
				// at 1.9 s and gone or inactive by 2.5 s.
				Scenes.Make ("Sparks", c.transform).AddComponent<ParticleSystem> ().duration = 2;
			}).gameObject;
			Run (1.9f);
			Assert.True (fx && fx.activeSelf);
			Run (0.6f);
			// Unity's bool conversion: the object survives only when OnlyDeactivate is set.
			Assert.Equal (onlyDeactivate, fx == true);
			Assert.False (fx && fx.activeSelf);
		}
	}

	[Fact]
	public void E1_DeactivatedEffectChecksAgainWhenReEnabled () {
		GameObject fx = Script<CFX_AutoDestructShuriken> (new GameObject ("Fx"), c => {
			c.OnlyDeactivate = true;
			c.gameObject.AddComponent<ParticleSystem> ();
		}).gameObject;
		// With only its own system, the effect has finished and switched itself off by 1.6 s.
		Run (1.6f);
		Assert.False (fx.activeSelf);
		// The particles are restarted before the object is reactivated, so the check sees a live
		// system. The effect then switches off again between 0.9 and 1.6 s later.
		fx.GetComponent<ParticleSystem> ().Play (true);
		fx.SetActive (true);
		Run (0.9f);
		Assert.True (fx.activeSelf);
		Run (0.7f);
		Assert.False (fx.activeSelf);
	}

	[Fact]
	public void E2_ThreadFixHoldsChildEmissionForOneFrameThenReplays () {
		GameObject fx = new GameObject ("Fx");
		ParticleSystem child = Scenes.Make ("Sparks", fx.transform).AddComponent<ParticleSystem> ();
		// The child's default system is allowed to finish first, so IsAlive is false before the
		// component is added.
		Run (1.5f);
		Assert.False (child.IsAlive (true));
		// Adding the component to an active object runs its Awake at once, and child emission is
		// off straight afterwards. One frame later emission is back on and the child is alive.
		fx.AddComponent<CFX_ShurikenThreadFix> ();
		Assert.False (child.enableEmission);
		Host.Frame (Dt);
		Assert.True (child.enableEmission && child.IsAlive (true));
	}

	[Fact]
	public void E3_MoversTurnAndMove () {
		Transform dir = Script<CFX_Demo_RandomDir> (new GameObject ("Dir"), c => {
			c.min = new Vector3 (0, 10, 0);
			c.max = new Vector3 (0, 20, 0);
		}).transform;
		// Only y has a range (10 to 20), so the x and z angles stay 0.
		Assert.InRange (dir.eulerAngles.y, 10, 20);
		Assert.Equal (0, dir.eulerAngles.x);

		Transform drift = new GameObject ("Drift").AddComponent<CFX_Demo_RandomDirectionTranslate> ().transform;
		CFX_Demo_RandomDirectionTranslate falling = new GameObject ("Fall").AddComponent<CFX_Demo_RandomDirectionTranslate> ();
		falling.gravity = true;
		Transform translate = new GameObject ("Translate").AddComponent<CFX_Demo_Translate> ().transform;
		translate.GetComponent<CFX_Demo_Translate> ().rotation = Vector3.up;
		Run (1);
		// By default the drift moves along +z only. The object with gravity set ends below y = 0.
		Assert.True (drift.position.z > 0 && drift.position.x == 0 && drift.position.y == 0);
		Assert.True (falling.transform.position.y < 0);
		Assert.Equal (0, translate.localEulerAngles.x);
		// Rotating about Vector3.up leaves the x angle at 0, and in 1 s the object covers 30 units
		// along its own forward axis.
		Assert.Equal (30, Vector3.Dot (translate.position, translate.TransformDirection (Vector3.forward)), 0);

		CFX_Demo_RotateCamera orbit = Scenes.Make ("Camera", null, new Vector3 (10, 0, 0)).AddComponent<CFX_Demo_RotateCamera> ();
		orbit.rotationCenter = new GameObject ("Center").transform;
		Run (1);
		// The camera starts 10 units from a centre at the origin. After 1 s it is still 10 away
		// and has swung round to z = -5.
		Assert.Equal (10, orbit.transform.position.magnitude, 3);
		Assert.Equal (-5, orbit.transform.position.z, 0);
		// rotating is static, so it is set back to true before the assert. A failed assert then
		// cannot leave it off for later tests.
		CFX_Demo_RotateCamera.rotating = false;
		Vector3 paused = orbit.transform.position;
		Run (1);
		CFX_Demo_RotateCamera.rotating = true;
		Assert.Equal (paused, orbit.transform.position);
	}

	[Fact]
	public void E4_UnlockEditingMenuEntryClearsLocked () {
		CFX_InspectorHelp help = new GameObject ("Help").AddComponent<CFX_InspectorHelp> ();
		help.Locked = true;
		// Looks up the non-public instance method marked with the "Unlock editing" ContextMenu
		// item and invokes it as the editor menu would.
		MethodInfo entry = typeof (CFX_InspectorHelp).GetMethods (BindingFlags.Instance | BindingFlags.NonPublic)
			.Single (m => m.GetCustomAttribute<ContextMenu> ()?.menuItem == "Unlock editing");
		entry.Invoke (help, null);
		Assert.False (help.Locked);
	}
}
