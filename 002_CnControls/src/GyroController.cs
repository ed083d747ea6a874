using UnityEngine;

/// <summary>
/// Turns its object by the device gyroscope, relative to the attitude taken as reference at start
/// or by resetGyroController.
/// </summary>
public class GyroController : MonoBehaviour {
	private Quaternion initialRotation;
	private Quaternion reference;

	void Start () {
		Input.gyro.enabled = true;
		initialRotation = transform.localRotation;
		resetGyroController ();
	}

	void Update () {
		transform.localRotation = initialRotation * Quaternion.Inverse (reference) * Input.gyro.attitude;
	}

	/// <summary>
	/// Takes the current attitude as the new reference, so the view turns back to where it started.
	/// </summary>
	public void resetGyroController(){
		reference = Input.gyro.attitude;
	}
}
