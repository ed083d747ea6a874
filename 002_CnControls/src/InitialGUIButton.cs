/*
 * UI button handler that maps a mode number to a LevelManager selection; any value other than the
 * Cardboard or sensor constants selects the screen pad.
 */
using UnityEngine;

public class InitialGUIButton : MonoBehaviour {

	public void selectGameMode(int mode){
		LevelManager levelManager = FindObjectOfType<LevelManager> ();

		if (mode == LevelManager.TYPE_CARDBOARD) {
			levelManager.selectCardboardMode();
		} else if (mode == LevelManager.TYPE_SENSORS) {
			levelManager.selectGyroscopeMode();
		} else {
			levelManager.selectScreenPad();
		}
	}

}
