using UnityEngine;

public class InitialGUIButton : MonoBehaviour {

	/// <summary>
	/// 1 picks cardboard, 2 picks the tilt sensors, and any other value picks the on-screen pad.
	/// </summary>
	public void selectGameMode(int mode){
		LevelManager levelManager = FindObjectOfType<LevelManager> ();

		if (mode == 1) {
			levelManager.selectCardboardMode();
		} else if (mode == 2) {
			levelManager.selectGyroscopeMode();
		} else {
			levelManager.selectScreenPad();
		}
	}

}
