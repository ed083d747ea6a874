/*
 * Fills five text meshes with the stored player statistics from StatiscicsManager, in Start and
 * whenever updateStatistics is called again.
 */
using UnityEngine;

public class StatisticWall : MonoBehaviour {
	public TextMesh tStars;
	public TextMesh tTanks;
	public TextMesh tAccuracy;
	public TextMesh tTime;
	public TextMesh tGifts;
	// Use this for initialization
	void Start () {
		updateStatistics ();
	}

	/// <summary>
	/// Updates the statistics.
	/// </summary>
	public void updateStatistics(){
		// "n2" gives two decimals, so 66.6667 shows as 66.67%.
		tAccuracy.text = StatiscicsManager.getPlayerAccuracy ().ToString ("n2")+"%";
		tTime.text = StatiscicsManager.getGameplayTimeString ();
		tTanks.text = StatiscicsManager.getDestroyedTanks ().ToString ();
		tStars.text = StatiscicsManager.getCoins ().ToString ();
		tGifts.text = StatiscicsManager.getSeenAds ().ToString ();
	}

}
