using UnityEngine;

public class StatiscicsManager : MonoBehaviour {
	//KEY STRING
	private const string KEY_TOTAL_SHOOTS		= "TOTAL_SHOOTS";
	private const string KEY_HIT_SHOOTS			= "HIT_SHOOTS";
	private const string KEY_TOTAL_DESTROYED_TANKS = "TANKS";
	private const string KEY_COINS				= "COINS";
	private const string KEY_TIME				= "TIME";
	private const string KEY_ADS_SECRET			= "SECRET_LEVEL_ADS";
	/// <summary>
	/// Number of ads needed for the secret level.
	/// </summary>
	private const int amountOfAds 				= 10;


	/// <summary>
	/// Coin price per level index. Level 0 is free and the array sets the level count (8).
	/// </summary>
	private static	int[] levelPrize 		= {0, 1000, 2500, 5000, 10000, 20000, 35000,50000};  //AMOUNT OF COINS
	
	/// <summary>
	/// Seen ads needed per level, read from the same counter as the secret level. For example,
	/// level 5 needs 2 ads.
	/// </summary>
	static int[] levelGiftPrize	 	   = {0, 0,	   0,    0, 	1,	   2,	  4,    5};
	//ACCESSORS
	/*********POSTERS LEVELS*************/
	private const string KEY_LEVEL				= "LOCK_LEVEL_";

	/*********LVL LOCKUP CONFIG*************/
	private const int LEVEL_LOCKED				= 0;
	private const int LEVEL_UNLOCKED			= 1;


	/*****CONFIGURATION*******/
	private const string KEY_SYS_INITIALIZATION	= "SYS_INI";
	private const int INITIALIZATED_VALUE		= 10;

	/**
	 * Update accuracy. Adds the given shoots and hits to the stored totals
	 * */
	public static void updateAccuracy(int totalShoot,int shootHits){
		int oldTotalShoots = PlayerPrefs.GetInt (KEY_TOTAL_SHOOTS);
		int oldHitShoots = PlayerPrefs.GetInt (KEY_HIT_SHOOTS);
		PlayerPrefs.SetInt(KEY_TOTAL_SHOOTS, oldTotalShoots+totalShoot);
		PlayerPrefs.SetInt(KEY_HIT_SHOOTS, oldHitShoots+shootHits);
	}
	
	/// <summary>
	/// Gets the total shoots.
	/// </summary>
	/// <returns>The total shoots.</returns>
	public static int getTotalShoots(){
		return PlayerPrefs.GetInt (KEY_TOTAL_SHOOTS);
	}
	
	/// <summary>
	/// Gets the hit shoots.
	/// </summary>
	/// <returns>The hit shoots.</returns>
	public static int getHitShoots(){
		return PlayerPrefs.GetInt (KEY_HIT_SHOOTS);
	}
	
	/// <summary>
	/// Gets the player accuracy.
	/// </summary>
	/// <returns>The player accuracy in percentage %.</returns>
	public static float getPlayerAccuracy(){
		if (getTotalShoots () != 0) {
			// For example, 30 hits out of 120 shots gives 25.0. The zero check avoids dividing by
			// zero.
			return getHitShoots () * 100.00f / getTotalShoots ();
		} else {
			return 0.0f;
		}
	}

	/*************************/
	
	/// <summary>
	/// Adds the coins.
	/// </summary>
	/// <param name="nCoins">Number of coin.</param>
	public static void addCoins(int nCoins){
		PlayerPrefs.SetInt(KEY_COINS,PlayerPrefs.GetInt(KEY_COINS) + nCoins);
	}
	
	/// <summary>
	/// Gets the coins.
	/// </summary>
	/// <returns>The coins.</returns>
	public static int getCoins(){
		return PlayerPrefs.GetInt (KEY_COINS);
	}

	/// <summary>
	/// Adds the destroyed tanks.
	/// </summary>
	/// <param name="nTanks">Number of tanks.</param>
	public static void addDestroyedTanks(int nTanks){
		PlayerPrefs.SetInt (KEY_TOTAL_DESTROYED_TANKS, PlayerPrefs.GetInt(KEY_TOTAL_DESTROYED_TANKS) + nTanks);
	}

	/// <summary>
	/// Gets destroyed tanks.
	/// </summary>
	/// <returns>The destroyed tanks.</returns>
	public static int getDestroyedTanks(){
		return PlayerPrefs.GetInt (KEY_TOTAL_DESTROYED_TANKS);
	}
	
	/// <summary>
	/// Adds seconds to the gameplay time statistics
	/// </summary>
	/// <param name="nSeconds">Number of seconds.</param>
	public static void addGameplayTime(int nSeconds){
		PlayerPrefs.SetInt (KEY_TIME, PlayerPrefs.GetInt (KEY_TIME) + nSeconds);
	}
	
	/// <summary>
	/// Gets the gameplay time.
	/// </summary>
	/// <returns>The gameplay time.</returns>
	public static int getGameplayTime(){
		return PlayerPrefs.GetInt (KEY_TIME);
	}

	/// <summary>
	/// Gets the gameplay time in string format
	/// </summary>
	/// <returns>The gameplay time string.</returns>
	public static string getGameplayTimeString(){
		if (PlayerPrefs.GetInt (KEY_TIME) == 0) {
			// No time is shown as "0:0", not "0:00".
			return "0:0";
		}
		int minutes = PlayerPrefs.GetInt (KEY_TIME) / 60;
		int seconds = PlayerPrefs.GetInt (KEY_TIME) % 60;
		
		// Seconds get a leading zero: 125 s gives "2:05", 610 s gives "10:10".
		if (seconds >= 10) {
			return string.Format ("{0}:{1}", minutes, seconds);
		} else {
			return string.Format ("{0}:0{1}", minutes, seconds);
		}
	}

	/*******SECRET LEVELS*************/
	/// <summary>
	/// Unlocks the level.
	/// </summary>
	public static bool unLockLevel(int level){
		int coins = PlayerPrefs.GetInt(KEY_COINS);
		//Gift Check
		int Ads = getSeenAds ();
		// Ads are checked before coins, and a refused unlock changes nothing. Level 5 needs 2 ads
		// and 20000 coins, and the coins are then taken.
		if (Ads < levelGiftPrize [level]) {
			return false;
		}
		if (coins >= levelPrize[level]) {
			// An index outside 0..7 throws on the price arrays.
			PlayerPrefs.SetInt(KEY_LEVEL+level, LEVEL_UNLOCKED);
			coins -= levelPrize[level];
			PlayerPrefs.SetInt(KEY_COINS,coins);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Checks the payment.
	/// </summary>
	/// <returns><c>true</c>, if payment was checked, <c>false</c> otherwise.</returns>
	/// <param name="level">Level.</param>
	public static bool checkPayment(int level){
		// Only compares the balance; coins are taken only in unLockLevel.
		if (PlayerPrefs.GetInt (KEY_COINS) >= levelPrize [level]) {
			return true;		
		} else {
			return false;
		}

	}

	/// <summary>
	/// Checks whether enough ads were seen to unlock the level.
	/// </summary>
	/// <returns><c>true</c>, if enough ads were seen, <c>false</c> otherwise.</returns>
	/// <param name="level">Level.</param>
	public static bool checkGifts(int level){
		return getSeenAds () >= levelGiftPrize [level];
	}
	
	/// <summary>
	/// Gets the level lock.
	/// </summary>
	/// <returns><c>true</c>, if the level is unlocked, <c>false</c> otherwise.</returns>
	/// <param name="level">Level.</param>
	public static bool getLevelLock(int level){
		if (PlayerPrefs.GetInt (KEY_LEVEL + level) == LEVEL_UNLOCKED) {
			return true;		
		} else {
			return false;
		}
			
	}

	/// <summary>
	/// Gets the amount of seen ads for secret levels.
	/// </summary>
	/// <returns>The seen ads.</returns>
	public static int getSeenAds(){
		return PlayerPrefs.GetInt (KEY_ADS_SECRET);
	}

	/// <summary>
	/// Seens the ads.
	/// </summary>
	public static void seenAds(){
		int Ads = PlayerPrefs.GetInt (KEY_ADS_SECRET);
		Ads++;
		PlayerPrefs.SetInt (KEY_ADS_SECRET, Ads);
	}

	/// <summary>
	/// Check if secret level is unlocked.
	/// </summary>
	/// <returns><c>true</c> if this instance is unlocked secret; otherwise, <c>false</c>.</returns>
	public static bool isUnlockedSecret(){
		return PlayerPrefs.GetInt (KEY_ADS_SECRET) >= amountOfAds;
	}

	/// <summary>
	/// Gets the pending number of ads to unlock the secret level.
	/// </summary>
	/// <returns>The pending ads.</returns>
	public static int getPendingAds(){
		// Goes negative once more than 10 ads are seen. Callers treat any value of 0 or less as
		// unlocked.
		return amountOfAds - PlayerPrefs.GetInt (KEY_ADS_SECRET);
	}

	/*************************/
	
	/// <summary>
	/// Initials the configuration.
	/// </summary>
	public static void initialConfiguration(){
		// Runs once per install, marked by the stored value 10. Later calls leave progress
		// untouched.
		if (PlayerPrefs.GetInt (KEY_SYS_INITIALIZATION) != INITIALIZATED_VALUE) {
			PlayerPrefs.SetInt(KEY_LEVEL+0, LEVEL_UNLOCKED);
			for(int i=1; i<levelPrize.Length; i++){
				PlayerPrefs.SetInt(KEY_LEVEL+i, LEVEL_LOCKED);
			}
			PlayerPrefs.SetInt(KEY_ADS_SECRET, 0);	// 0 AD SEEN
			PlayerPrefs.SetInt (KEY_SYS_INITIALIZATION, INITIALIZATED_VALUE);
		}
	}


}
