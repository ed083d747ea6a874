/*
 * Moves a projectile forward each frame, and on touching a trigger or reaching its range spawns
 * the explosion effect and destroys itself; only a hit plays the sound.
 */
using System;
using UnityEngine;

[Serializable]
public class Ball : MonoBehaviour
{
    #region Variables
    public float speed;
    public float range;
    public GameObject ExploPtcl;
    public AudioClip audioHit;
    private float dist;
    #endregion

    #region Live Cycle
    public Ball () {
		speed = 200;
		range = 400;
	}

    public virtual void Update () {
		transform.Translate (Vector3.forward * Time.deltaTime * speed);
		// At the defaults of 200 and 400, the range is reached after two seconds.
		dist += Time.deltaTime * speed;
		
		if (dist >= range) {
			Instantiate (ExploPtcl, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}

    public virtual void OnTriggerEnter (Collider other) {
		Instantiate (ExploPtcl, transform.position, transform.rotation);
		AudioSource.PlayClipAtPoint (audioHit, transform.position, 1.0f);
		Destroy (gameObject);
	}
    #endregion
}
