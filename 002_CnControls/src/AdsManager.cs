/*
 * Shows rewarded video ads through Unity Ads and pays out a randomly chosen coin gift when a video
 * finishes. Start picks one of four gift tiers, which AdsOfferManager reads to show the amount.
 * showAds plays the rewarded zone. On a finished view, AdsCallbackHandler adds that tier's coins,
 * reports the result to GameControl, removes the offer object and records the view.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

    public static int UNLOCK_GIFT = 5;

    /// <summary>
    /// Gift tier codes run from 1 to 4, and getActualGift treats any value outside this range as
    /// unset.
    /// </summary>
    public const int SMALL_GIFT_VALUE = 1;
    public const int MEDIUM_GIFT_VALUE = 2;
    public const int LARGE_GIFT_VALUE = 3;
    public const int SPECIAL_GIFT_VALUE = 4;

    /// <summary>
    /// Coins paid per tier, matched against the tier code in AdsCallbackHandler; AdsOfferManager
    /// shows the same amounts as literal text.
    /// </summary>
    private const int SMALL_GIFT_COINS = 500;
    private const int MEDIUM_GIFT_COINS = 1000;
    private const int LARGE_GIFT_COINS = 1500;
    private const int SPECIAL_GIFT_COINS = 5000;

    /*Ads ID*/
    [SerializeField]
    string gameID = "YOUR_GAME_ID";
    [SerializeField]
    string rewardID = "rewardedVideoZone";
    [SerializeField]
    string defaultID = "defaultZone";

    /// <summary>
    /// Stays 0 until decideGift runs, and getActualGift reads 0 as no gift chosen yet.
    /// </summary>
    private int actualGift = 0;

    void Awake () {
        // The second argument turns test mode off.
        Advertisement.Initialize (gameID, false);
    }

    void Start(){
        decideGift();
    }

    /// <summary>
    /// The rewarded zone plays only if it is ready; otherwise nothing is shown, no callback fires
    /// and no gift is paid.
    /// </summary>
    public void showAds () {
        ShowOptions options = new ShowOptions(){
			resultCallback = AdsCallbackHandler
		};
        if (adsReadyRewarded()){
            Advertisement.Show (rewardID, options);
        }
    }

    public bool adsReadyRewarded () {
        return Advertisement.IsReady (rewardID);
    }

    public bool adsReadyDefault () {
        return Advertisement.IsReady (defaultID);
    }

    /// <summary>
    /// Only ShowResult.Finished pays out; skipped and failed views leave the coins, the offer
    /// object and the chosen tier untouched.
    /// </summary>
    void AdsCallbackHandler (ShowResult results) {
        switch (results)
		{
		case ShowResult.Finished:
                bool isSecret=false;
                // This reads the pending count before seenAds() is called, so it reflects the
                // count as it stood before this view.
                if (StatiscicsManager.getPendingAds()==1){
                    isSecret=true;
                }
                if (actualGift==SMALL_GIFT_VALUE){
                    StatiscicsManager.addCoins(SMALL_GIFT_COINS);
                }else if (actualGift==MEDIUM_GIFT_VALUE){
                    StatiscicsManager.addCoins(MEDIUM_GIFT_COINS);
                }else if (actualGift==LARGE_GIFT_VALUE){
                    StatiscicsManager.addCoins(LARGE_GIFT_COINS);
                }else if (actualGift==SPECIAL_GIFT_VALUE){
                    StatiscicsManager.addCoins(SPECIAL_GIFT_COINS);
                }

                // GameControl receives the same tier code used for the payout, so its display
                // matches the coins added.
                FindObjectOfType<GameControl>().showGiftResult(actualGift,isSecret);
                AdsOfferManager aom=FindObjectOfType<AdsOfferManager>();
                if (aom){
                    Destroy(aom.gameObject);
                }
                StatiscicsManager.seenAds();
                if (FindObjectOfType<LevelManager>().getTypeGame()==LevelManager.TYPE_SENSORS){
                    FindObjectOfType<GyroController>().resetGyroController();
                }
                break;

            case ShowResult.Skipped:
                break;

            case ShowResult.Failed:
				break;
		}
    }
	
	IEnumerator WaitForAd(){
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		
		yield return null;
		
		while (Advertisement.isShowing)
			yield return null;
			
		Time.timeScale = currentTimeScale;
	}

    /// <summary>
    /// Splits [0,1] into quarters. For example, 0.6 is above 0.50 and not above 0.75, so the tier
    /// is LARGE (3) and a finished ad pays 1500 coins. The last branch takes everything above 0.75,
    /// so a tier is always set.
    /// </summary>
    public int decideGift(){
        float gift=Random.Range(0.0f,1.0f);
        if (gift<=0.25f){
            actualGift=SMALL_GIFT_VALUE;
        }else if (gift<=0.50){
            actualGift=MEDIUM_GIFT_VALUE;
        }else if (gift<=0.75){
            actualGift=LARGE_GIFT_VALUE;
        }else if (gift>0.75){
            actualGift=SPECIAL_GIFT_VALUE;
        }
        return actualGift;
    }

    /// <summary>
    /// A tier is picked on demand when none is set, so callers such as AdsOfferManager get a valid
    /// tier even if their Start runs before this component's Start.
    /// </summary>
    public int getActualGift(){
        if (actualGift<SMALL_GIFT_VALUE || actualGift>SPECIAL_GIFT_VALUE){
            decideGift();
        }
        return actualGift;
    }
}
