/*
 * Spawns the assigned level environment prefab in Awake, before any Start runs.
 */
using UnityEngine;

public class LevelCreator : MonoBehaviour {
	public GameObject LevelEnvironment;

	
	void Awake () {
        Instantiate(LevelEnvironment);
	}
	
}
