/*
 * Fills in an ad offer panel on start. It shows the coin amount of the gift AdsManager has chosen,
 * and either the pending-ads count from StatiscicsManager or, once the secret level is unlocked,
 * removes the secret-level object.
 */
using UnityEngine;

public class AdsOfferManager : MonoBehaviour {
    
    public TextMesh starText;

    public TextMesh secretLevelText;

    public GameObject secretLevelObject;

	void Start () {
        initializateStarsText();
        initializateGiftsToSecret();
	}

    private void initializateStarsText(){
        AdsManager manager=FindObjectOfType<AdsManager>();
        // These label strings repeat AdsManager's private coin amounts, so a change to one must be
        // mirrored in the other.
        if (manager.getActualGift()==AdsManager.SMALL_GIFT_VALUE){
            starText.text="500";
        }else if (manager.getActualGift()==AdsManager.MEDIUM_GIFT_VALUE){
            starText.text="1000";
        }else if (manager.getActualGift()==AdsManager.LARGE_GIFT_VALUE){
            starText.text="1500";
        }else if (manager.getActualGift()==AdsManager.SPECIAL_GIFT_VALUE){
            starText.text="5000";
        }
    }

    private void initializateGiftsToSecret(){
        if (StatiscicsManager.isUnlockedSecret()){
            Destroy(secretLevelObject);
        }else{
            secretLevelText.text=StatiscicsManager.getPendingAds().ToString();
        }

    }
}
