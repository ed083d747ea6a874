/*
 * Canvas-based version of the TextMesh HUD. Start hides both widget pairs, finds the GameControl
 * and re-enables the tank pair or the time pair for its mode. Update then refreshes the remaining
 * count, or a minutes:seconds countdown, plus the lives every frame.
 */
using UnityEngine;

public class GameModeControl : MonoBehaviour {
	public GameControl gControl;
	public UnityEngine.UI.Text enemiesText;
	public UnityEngine.UI.Image tankImage;
	public UnityEngine.UI.Text timeText;
	public UnityEngine.UI.Image timeImage;
	public UnityEngine.UI.Text lifeText;
	public UnityEngine.UI.Image lifeImage;

	// Use this for initialization
	void Start () {
		disableTankAmountMode ();
		disableTimeMode ();

		gControl = FindObjectOfType<GameControl> ();
		
		if (gControl.getTypeGame () == GameControl.TypeGame.MODE_TANK) {
			enableTankAmountMode ();
		} else if (gControl.getTypeGame () == GameControl.TypeGame.MODE_TIME) {
			enableTimeMode ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (gControl.getTypeGame () == GameControl.TypeGame.MODE_TANK) {
			enemiesText.text = gControl.getRemainingTanks ().ToString ();
		} else if (gControl.getTypeGame () == GameControl.TypeGame.MODE_TIME) {
			timeText.text = gControl.getRemainingTimeString ();		}
		lifeText.text = gControl.getLives ().ToString ();
	}

	/// <summary>
	/// In tank mode, the next Update overwrites this value with getRemainingTanks.
	/// </summary>
	public void setEnemiesLeft(int amountOfEnemies){
		enemiesText.text = amountOfEnemies.ToString ();
	}

	public void enableTankAmountMode(){
		enemiesText.enabled = true;
		tankImage.enabled = true;
	}
	
	public void disableTankAmountMode(){
		enemiesText.enabled = false;
		tankImage.enabled = false;
	}
	
	public void enableTimeMode(){
		timeText.enabled = true;
		timeImage.enabled = true;
	}
	
	public void disableTimeMode(){
		timeText.enabled = false;
		timeImage.enabled = false;	
	}
}
