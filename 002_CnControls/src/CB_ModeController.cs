/*
 * Drives a world-space HUD built from TextMesh objects. Start hides both the tank-count and the
 * time widgets, finds the GameControl in the scene and shows again only the pair that matches its
 * game type. Each frame, Update copies the remaining tanks or remaining seconds into the text
 * meshes, along with the lives.
 */
using UnityEngine;

public class CB_ModeController : MonoBehaviour {
	public GameObject tankImage;
	public GameObject tankText;
	public GameObject timeImage;
	public GameObject timeText;
	public GameObject lifeText;
	public GameControl gControl;

	void Start(){

		disableTankAmountMode();
		disableTimeMode ();

		gControl = FindObjectOfType<GameControl> ();

		if (gControl.getTypeGame () == GameControl.TypeGame.MODE_TANK) {
			enableTankAmountMode ();
		} else if( gControl.getTypeGame () == GameControl.TypeGame.MODE_TIME) {
			enableTimeMode();
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(gControl.getTypeGame()==GameControl.TypeGame.MODE_TANK){
			tankText.GetComponent<TextMesh>().text=gControl.getRemainingTanks().ToString();
		}
		else if(gControl.getTypeGame()==GameControl.TypeGame.MODE_TIME){
			// Shows whole seconds from getRemainingTime, which stops at zero. GameModeControl
			// shows the same countdown as a minutes:seconds string instead.
			timeText.GetComponent<TextMesh>().text=gControl.getRemainingTime().ToString();		}
		lifeText.GetComponent<TextMesh> ().text= gControl.getLives ().ToString ();
	}

	public void enableTankAmountMode(){
		tankImage.GetComponent<MeshRenderer> ().enabled = true;
		tankText.GetComponent<MeshRenderer> ().enabled = true;
	}

	public void disableTankAmountMode(){
		tankImage.GetComponent<MeshRenderer> ().enabled = false;
		tankText.GetComponent<MeshRenderer> ().enabled = false;
	}

	public void enableTimeMode(){
		timeImage.GetComponent<MeshRenderer> ().enabled = true;
		timeText.GetComponent<MeshRenderer> ().enabled = true;
	}
	
	public void disableTimeMode(){
		timeImage.GetComponent<MeshRenderer> ().enabled = false;
		timeText.GetComponent<MeshRenderer> ().enabled = false;	}
}
