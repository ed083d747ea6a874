/*
 * Fills the end-of-level texts once in Start from GameControl. Any state other than VICTORY shows
 * DEFEATED, and "n1" shows accuracy with one decimal, so 72.38 becomes 72.4%.
 */
using UnityEngine;

public class resultsUIManager : MonoBehaviour {

	public TextMesh title;
	public TextMesh resultReward;
	public TextMesh tankReward;
	public TextMesh timeReward;
	public TextMesh accuracyReward;
	private GameControl gControl;
	// Use this for initialization
	void Start () {
		gControl = FindObjectOfType<GameControl> ();
		if (gControl.getStatus () == GameControl.GameState.VICTORY) {
			title.text = "VICTORY";
		} else {
			title.text = "DEFEATED";
		}
		tankReward.text = gControl.getDestroyedTanks ().ToString ();
		timeReward.text = gControl.getGameplayTimeString ();
		accuracyReward.text = gControl.getLevelAccuracy ().ToString ("n1") + "%";
		resultReward.text = gControl.getEarnedCoins ().ToString ();
	}
}
