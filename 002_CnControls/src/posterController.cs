/*
 * Builds the panel shown when a wall poster is selected. createUnlocker finds this poster's index
 * on the PosterWall by comparing transforms, then checks the seen ads and the coin price for that
 * index. It returns either an unlock panel or an error panel parented to the poster, and it reuses
 * a child tagged unlockTag instead of spawning a second panel.
 */
using UnityEngine;

public class posterController : MonoBehaviour {
	public GameObject unlockPosition;
	public GameObject unlockObject;
	public GameObject notUnlockableObject;
	public GameObject notUnlockableObjectGIFTS;
	public AudioClip errorClip;
	private PosterWall pWall;
	// Use this for initialization
	void Start () {
		pWall = FindObjectOfType<PosterWall> ();
	}

	public Transform getPosition(){
		return unlockPosition.transform;
	}

	public GameObject createUnlocker(){
		bool canBeUnlocked = false;
		int index = -1; // Not unlocked by default
		for (int i=0; i<pWall.getAmountOfPosters(); i++) {
			if (pWall.getPoster (i).transform == this.transform) {
				index = i;
				if(StatiscicsManager.checkGifts(i)){
					if(StatiscicsManager.checkPayment(i)){
						canBeUnlocked = true;
					}else{
						canBeUnlocked = false;
					}
				}else{
					canBeUnlocked = false;
				}
			}
		}
		if (canBeUnlocked) {
			bool sameAmmount = false;
			for (int i=0;i<this.transform.childCount ; i++) {
				if(this.transform.GetChild(i).gameObject.tag == "unlockTag"){
					sameAmmount = true;
					return this.transform.GetChild(i).gameObject;
				}
			}
			if (!sameAmmount) {
				GameObject uPanel = Instantiate (unlockObject, unlockPosition.transform.position, Quaternion.identity) as GameObject;
				// Parenting makes the panel a child of the poster, and the tag search above looks
				// through those children on later calls.
				uPanel.transform.parent = this.transform;
				for (int i=0; i<pWall.getAmountOfPosters (); i++) {
					if (pWall.getPoster (i).transform == this.transform) {
						// Gives the panel this poster's index, so confirming buys that level.
						uPanel.GetComponent<UnlockerController> ().setLevel( i);
					}
				}
				uPanel.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
				return uPanel;
			}else{
				return null;
			}
		} else {
			// Missing ads take priority, so the gifts message appears even when coins are also
			// short; the other message means only the coins were short.
			if(!StatiscicsManager.checkGifts(index)){
				GameObject notUnlockable = Instantiate (notUnlockableObjectGIFTS, unlockPosition.transform.position, Quaternion.identity) as GameObject;
				notUnlockable.transform.parent = this.transform;
				notUnlockable.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
				AudioSource.PlayClipAtPoint(errorClip,this.transform.position);
				return notUnlockable;
			}else{
				GameObject notUnlockable = Instantiate (notUnlockableObject, unlockPosition.transform.position, Quaternion.identity) as GameObject;
				notUnlockable.transform.parent = this.transform;
				notUnlockable.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
				AudioSource.PlayClipAtPoint(errorClip,this.transform.position);
				return notUnlockable;
			}
		}
	}
}
