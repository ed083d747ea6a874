/*
 * Shows the secret level's lock state from the pending ad count. A tap on it loads the level when
 * it is unlocked; when it is locked, the tap flashes the texts and gift red and white and plays an
 * error sound. blink reschedules itself every 0.1 s until its counter drops below zero.
 */
using UnityEngine;
public class SecretLevelController : MonoBehaviour { 

	/// <summary>
	/// blink toggles colours 11 times, counting 10 down to 0, and resets on the call after that.
	/// </summary>
	private const int TOTAL_BLINK_AMOUNT = 10;
	public TextMesh secretLevelText;
	public SpriteRenderer secretLevelPoster;
	public SpriteRenderer giftSprite;
	public TextMesh leftText;
	public AudioClip errorClip;
	private int blinkControl;
	private bool blinking;
	public Sprite secretLevelLockImage;
	public Sprite secretLevelPosterImage;
	// Use this for initialization
	void Start () {
		updateSecretLevel ();
		blinkControl = TOTAL_BLINK_AMOUNT;
		blinking = false;
	}

	public void updateSecretLevel(){
		int amount = StatiscicsManager.getPendingAds ();
		// Zero or fewer pending ads means unlocked: the title takes the gift's place, and the gift
		// and left text are hidden.
		if (amount <= 0) {
				secretLevelText.transform.position = giftSprite.transform.position;
				secretLevelText.text = "SECRET LEVEL";
				secretLevelPoster.sprite = secretLevelPosterImage;
				giftSprite.enabled = false;
				leftText.text = string.Empty;
		}else{
				secretLevelPoster.sprite = secretLevelLockImage;
				secretLevelText.text = amount.ToString ();
		}
	}

	public void accessSecretLevel(){
		if (StatiscicsManager.isUnlockedSecret ()) {
			FindObjectOfType<LevelManager>().loadSecretLevel();
		}else if(!blinking){
			blink();
			AudioSource.PlayClipAtPoint(errorClip,this.transform.position);
		}else{
			// A tap while blinking restarts the count instead of starting a second Invoke chain.
			blinkControl = TOTAL_BLINK_AMOUNT;
		}
	}

	public void blink(){
		if (blinkControl >= 0) {
			blinking = true;
			if(secretLevelText.color == Color.red){
				secretLevelText.color = Color.white;
				leftText.color = Color.white;
				giftSprite.color = Color.white;
			}else{
				secretLevelText.color = Color.red;
				leftText.color = Color.red;
				giftSprite.color = Color.red;
			}
			blinkControl--;
			Invoke("blink",0.1f);
		}else{
			secretLevelText.color = Color.white;
			leftText.color = Color.white;
			giftSprite.color = Color.white;
			blinkControl = TOTAL_BLINK_AMOUNT;
			blinking = false;
		}
	}
}
