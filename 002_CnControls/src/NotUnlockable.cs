using UnityEngine;

/// <summary>
/// Refusal message that removes itself three seconds after it appears.
/// </summary>
public class NotUnlockable : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("killMe", 3.0f);
	}

	void killMe (){
		Destroy (this.gameObject);
	}
}
