/*
 * Runs one level. It spawns the input rig chosen in LevelManager as its own child. The round ends
 * as a win when the tank quota is used up or the time limit passes, and as a defeat when lives
 * reach zero. finishGame acts only while the state is PLAYING, so statistics and coins are stored
 * once per round, and a result UI appears one second later. After that, adsPanelViewer saves the
 * next action and either shows an ad panel or calls performFinalAction at once, which reloads the
 * level or returns to the main menu.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {

    /// <summary>
    /// Flat bonus that calculateEarnedCoins adds only when the state is VICTORY.
    /// </summary>
    private const int PRIZE_VICTORY = 50;
    /// <summary>
    /// Delay in seconds before victoryUI runs through Invoke, used for both wins and losses.
    /// </summary>
    private const float UI_RESULT_TIME = 1.0f;

    //Prefabs
    public GameObject padGame;
    public GameObject sensorGame;
    public GameObject cardboardGame;

    //Variables
    public enum TypeGame { MODE_TANK, MODE_TIME };
    public TypeGame typeGame;
    /// <summary>
    /// In MODE_TANK, the tanks still to destroy; Update ends the game as a win once this is zero or
    /// less.
    /// </summary>
    public int vTank;
    /// <summary>
    /// In MODE_TIME, the level length in seconds, compared against Time.timeSinceLevelLoad.
    /// </summary>
    public int vTime;
    public enum GameState { PLAYING, PAUSE, VICTORY, DEFEAT };
    private GameState gState;
    public GameObject levelTankManager;
    public GameObject UICardboard;
    public GameObject UINonCardboard;
    public GameObject adsPanelPref;
    public GameObject finalGiftResult;

    //Managers
    private LevelManager levelManager;

    //Game Statistics
    private int totalShoots;
    private int totalHits;
    private int destroyedTanks;
    private int levelTime;
    private int earnedCoins;
    /// <summary>
    /// Starts at 5; each BULLET trigger removes one.
    /// </summary>
    private int lives=5;
    private GameObject refUI;
    /// <summary>
    /// 1 makes performFinalAction reload the current level; any other value returns to the stored
    /// main menu.
    /// </summary>
    private int finalAction;
    /// <summary>
    /// Coin formula tuning: the time bonus is paid only for levels that end within PRIZE_MAXTIME
    /// seconds.
    /// </summary>
    public int PRIZE_MAXTIME=120;
    public int PRIZE_MAXPRIZE_TIME= 100;
    public int PRIZE_PER_TANK = 2;


    void Start()
    {
        initializate();
        // Sets PLAYING; finishGame does nothing until this has run.
        sContinue();
    
    }

    // Update is called once per frame
    void Update()
    {
        if(typeGame==TypeGame.MODE_TIME){
            // This check runs every frame after time is up, but finishGame ignores every call
            // after the first through its PLAYING guard.
            if(Time.timeSinceLevelLoad>vTime){
                finishGame(true);
            }
        
        }
        if(typeGame==TypeGame.MODE_TANK){
            if(vTank<=0){
                finishGame(true);
            }
        
        }

    }

    /// <summary>
    /// Chooses the player rig prefab from LevelManager's input type and parents it under this
    /// object at its position. An unknown type falls back to the pad prefab and resets the manager
    /// to gamepad. A missing manager also spawns the pad.
    /// </summary>
    void initializate(){
        levelManager = FindObjectOfType<LevelManager>();
        if (levelManager)
        {
            if (levelManager.getTypeGame() == LevelManager.TYPE_CARDBOARD)
            {
                GameObject typePlayer = Instantiate(cardboardGame, this.transform.position, Quaternion.identity) as GameObject;
                typePlayer.transform.parent = this.transform;
            }
            else if (levelManager.getTypeGame() == LevelManager.TYPE_SENSORS)
            {
                GameObject typePlayer = Instantiate(sensorGame, this.transform.position, Quaternion.identity) as GameObject;
                typePlayer.transform.parent = this.transform;
            }
            else if(levelManager.getTypeGame() == LevelManager.TYPE_GAMEPAD){
                GameObject typePlayer = Instantiate(padGame, this.transform.position, Quaternion.identity) as GameObject;
                typePlayer.transform.parent = this.transform;
            }
            else{
                Debug.LogError("GAME CONTROL - ERROR : No valid level type - PAD AS DEFAULT");
                GameObject typePlayer = Instantiate(padGame, this.transform.position, Quaternion.identity) as GameObject;
                typePlayer.transform.parent = this.transform;
                levelManager.setTypeGamePad();
            }
        }
        else
        {
            Debug.LogError("GAME CONTROL - ERROR : No valid level manager found");
            GameObject typePlayer = Instantiate(padGame, this.transform.position, Quaternion.identity) as GameObject;
            typePlayer.transform.parent = this.transform;
        }

    }


    /// <summary>
    /// These counters feed getLevelAccuracy and the accuracy statistic stored when the game
    /// finishes.
    /// </summary>
    public void shootCounting(bool hit){
        totalShoots++;
        if(hit){
            totalHits++;
        }
    }

    public void manageHit(){
        lives--;
        // Only the hit that brings lives to exactly zero causes defeat.
        if(lives==0){
            finishGame(false);
        }
    }
	public void finishGame(bool win)
	{
		// sVictory and sDefeat move the state off PLAYING, so any later win or loss trigger in the
		// same round is ignored.
		if (gState == GameState.PLAYING)
		{
            if (win)
            {
                sVictory();
            }
            else
            {
                sDefeat();
            }

            //Get all the statistic and store it

            levelTime = (int)Time.timeSinceLevelLoad;
            // Must run after the state change and after levelTime is set, because the coin formula
            // reads both.
            calculateEarnedCoins();
            StatiscicsManager.addGameplayTime(levelTime);
            StatiscicsManager.addDestroyedTanks(destroyedTanks);
            StatiscicsManager.updateAccuracy(totalShoots, totalHits);
            StatiscicsManager.addCoins(earnedCoins);

            //Closing the GUI and posting the results after certain time
            Invoke("victoryUI", UI_RESULT_TIME);
		}
	}

    public void victoryUI()
    {
        // Cardboard mode gets its own result prefab, and a missing LevelManager falls back to the
        // other one. The instance is kept so adsPanelViewer can destroy it.
        if (levelManager && levelManager.getTypeGame()==LevelManager.TYPE_CARDBOARD)
        {
            refUI=Instantiate(UICardboard) ;
        }
        else
        {
            refUI=Instantiate(UINonCardboard);
        }
    }
    

	public void sContinue()
	{
        gState =GameState.PLAYING;
        
	}


	public void sVictory()
	{

        gState = GameState.VICTORY;
        Destroy(levelTankManager);
	}

	public void sDefeat()
	{
        gState = GameState.DEFEAT;
        Destroy(levelTankManager);
    }

    private void pauseGame(bool paused)
    {
        if (paused)
            Time.timeScale=0.0f;
        else
            Time.timeScale = 1.0f;
    }

    public GameState getStatus(){
        return gState;
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawSphere(this.transform.position, 3.0f);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag=="BULLET")
        {
            manageHit();
        }
    }

    public TypeGame getTypeGame(){
        return typeGame;
    }

    public int getRemainingTanks(){
        return vTank;
    }

    public void destroyTank(){
        if(typeGame==TypeGame.MODE_TANK){
            vTank--;
        }
        destroyedTanks++;
    }

    public int getRemainingTime(){
        // Clamped at zero so the countdown never goes negative after time runs out.
        if(vTime-(int)Time.timeSinceLevelLoad<0)
            return 0;
        return vTime-(int)Time.timeSinceLevelLoad;
    }

    public string getRemainingTimeString()
    {
        int time = vTime - (int)Time.timeSinceLevelLoad;
        if (time < 0)
            time = 0;
        // Example: 75 seconds left gives 1 and 15, shown as 1:15; 65 gives 1 and 5, which the
        // second branch pads to 1:05.
        int minutes = time/60;
        int seconds = time%60;
        if (seconds >= 10)
        {
            return string.Format("{0}:{1}", minutes, seconds);

        }
        else
        {
            return string.Format("{0}:0{1}", minutes, seconds);
        }
    }

    public int getDestroyedTanks()
    {
        return destroyedTanks;
    }

    public int getLevelTime()
    {
        return levelTime;
    
    }

    public float getLevelAccuracy()
    {
        // Returns a percentage, and zero shots yields 0 instead of dividing by zero; for example,
        // 3 hits out of 4 shots gives 75.
        if(totalShoots==0)
            return 0.0f;
        return totalHits*100.0f/totalShoots;
    }

    /// <summary>
    /// Implements the formulla to calculate the final coins for the user
    /// </summary>
    public void calculateEarnedCoins()
    {
        // Example with the default tuning: a win in 60 s with 4 tanks and 75% accuracy gives 50 +
        // (1 - 60/120) * 100 + 4 * 2 + 75 = 183.
        earnedCoins = 0;
        if (gState == GameState.VICTORY)
        {
            earnedCoins += PRIZE_VICTORY;
        }
        float timePrize = 0.0f;
        // The bonus falls linearly with time: 0 s earns the full PRIZE_MAXPRIZE_TIME, exactly
        // PRIZE_MAXTIME earns 0, and anything longer skips the bonus.
        if (levelTime <= PRIZE_MAXTIME)
        {
            timePrize = (1.0f - (float)levelTime / PRIZE_MAXTIME) * PRIZE_MAXPRIZE_TIME;
        }
        earnedCoins += (int)timePrize;
        earnedCoins += destroyedTanks * PRIZE_PER_TANK;
        earnedCoins += (int)getLevelAccuracy();
    }

    public string getGameplayTimeString(){
        int minutes = levelTime/60;
        int seconds = levelTime%60;
        // {1:00} pads the seconds to two digits, so 125 s becomes 2:05.
        return string.Format("{0}:{1:00}", minutes, seconds); 
    }

    public int getEarnedCoins()
    {
        return earnedCoins;
    }

    public int getLives()
    {
        return lives;
    }

    

    public void adsPanelViewer(int nextAction)
    {
        // Removes the result UI first. The chosen action is saved so that performFinalAction can
        // run later, after the ad panel, when a rewarded ad is ready.
        if (refUI)
        {
            Destroy(refUI);
        }
        finalAction = nextAction;
        AdsManager admn = FindObjectOfType<AdsManager>();
        if (admn && admn.adsReadyRewarded())
        {
            Instantiate(adsPanelPref);
        }
        else
        {
            performFinalAction();
        }

    }
    public void performFinalAction()
    {
        if (finalAction == 1)
        {
            // Both branches go through loadSmothScene, so the loading scene is shown before the
            // target.
            levelManager.loadSmothScene(Application.loadedLevel);
        }
        else
        {
            levelManager.loadSmothScene(levelManager.getLoadedMainMenu());
        }

    }
    
    
    public void showGiftResult(int gift, bool isLast)
    {
        GameObject giftPref = Instantiate(finalGiftResult);
        
        // The spawned prefab must carry a finalGift component.
        giftPref.GetComponent<finalGift>().setGift(gift,isLast);
    }


}
