using UnityEngine;

public class diana : MonoBehaviour {
	public GameObject player;
	
	// Update is called once per frame
	void Update () {
		// LookAt aims z at the player. The 90 degree tilt turns the marker's face toward the
		// camera.
		this.transform.LookAt (player.transform);
		this.transform.Rotate (new Vector3 (90, 0, 0));
	}
}
