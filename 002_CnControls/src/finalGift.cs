/*
 * Shows a gift poster whose material matches the prize passed to setGift, and hides its button
 * when the gift unlocked something. Two seconds after Start, an unlocked gift replaces itself with
 * a copy that shows the unlock poster and the button.
 */
using UnityEngine;

public class finalGift : MonoBehaviour {
	public MeshRenderer renderer;
	public Material smallGiftPoster;
	public Material mediumGiftPoster;
	public Material largeGiftPoster;
	public Material specialGiftPoster;
	public Material unlockPoster;
	private const float SHOWING_TIME = 2.0f;
	private bool unlocked;
	public GameObject giftReference;
	private MeshRenderer giftRenderer;
	public GameObject buttonReference;
	// Use this for initialization
	void Start () {
		// setGift has to run before this fires, because killMeIfNecessary reads the flag that
		// setGift stores.
		Invoke("killMeIfNecessary",SHOWING_TIME);
	}

	public void setGift(int prize, bool unlocked){
		this.unlocked = unlocked;
		giftRenderer = giftReference.GetComponent<MeshRenderer> ();
		if (prize == AdsManager.SMALL_GIFT_VALUE) {
			giftRenderer.material = smallGiftPoster;
		} else if (prize == AdsManager.MEDIUM_GIFT_VALUE) {
			giftRenderer.material = mediumGiftPoster;
		} else if (prize == AdsManager.LARGE_GIFT_VALUE) {
			giftRenderer.material = largeGiftPoster;
		} else if(prize == AdsManager.SPECIAL_GIFT_VALUE){
			giftRenderer.material = specialGiftPoster;
		}else if(prize == AdsManager.UNLOCK_GIFT){
			giftRenderer.material = unlockPoster;
		}

		if (unlocked) {
			buttonReference.SetActive(false);
		} else {
			buttonReference.SetActive(true);
		}
	}

	private void killMeIfNecessary(){
		if (unlocked) {
			GameObject thisGift;
			// The copy runs its own Start and timer, but because its flag is false it is not
			// replaced again.
			thisGift = Instantiate(this.gameObject);
			thisGift.GetComponent<finalGift>().setGift(AdsManager.UNLOCK_GIFT,false);
			Destroy (this.gameObject);
		}
		
	}
}
