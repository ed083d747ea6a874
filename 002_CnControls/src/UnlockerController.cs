/*
 * Stores a poster's level index. Confirming tries to buy that level, and both confirm and cancel
 * destroy the panel.
 */
using UnityEngine;

public class UnlockerController : MonoBehaviour {

	private int	associatedLevel;

	public void setLevel(int indexLevel){
		associatedLevel = indexLevel;
	}

	public void unlockLevel(){
		StatiscicsManager.unLockLevel (associatedLevel);
		Destroy (this.gameObject);
	}

	public void cancelUnlock(){
		Destroy (this.gameObject);
	}
}
