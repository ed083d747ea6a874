/*
 * Persistent scene and input-mode controller. The first instance registers itself as a static
 * singleton and survives scene loads, and any later copy destroys itself. It stores the chosen
 * input type, the randomly picked main menu and the scene index the loading scene should open
 * next. Every transition goes through loadSmothScene, which records the target and opens the VR or
 * non-VR loading scene, where LoadSceneManager reads and clears it.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

    public const int TYPE_CARDBOARD= 1;
    public const int TYPE_SENSORS = 2;
    public const int TYPE_GAMEPAD = 3;

    public const int NO_SCENE_TO_LOAD = -1;

    /// <summary>
    /// Scene indices in build order. Level N is LEVEL_1 + N - 1, which MenuCollision relies on when
    /// it adds a poster index to LEVEL_1.
    /// </summary>
    public const int SELECTION_MODE_SCENE=0;
    public const int NO_VR_LOAD_SCENE=1;
    public const int VR_LOAD_SCENE=2;
    public const int MAIN_MENU_1=3;
    public const int MAIN_MENU_2=4;
    public const int LEVEL_1=5;
    public const int LEVEL_2=6;
    public const int LEVEL_3=7;
    public const int LEVEL_4=8;
    public const int LEVEL_5=9;
    public const int LEVEL_6 = 10;
    public const int LEVEL_7 = 11;
    public const int LEVEL_8 = 12;
    public const int LEVEL_SECRET_1 = 13;
    public const int LEVEL_SECRET_2 = 14;




    /// <summary>
    /// Gamepad is the default until a mode is selected.
    /// </summary>
    private int typeGame=TYPE_GAMEPAD;
	private int sceneToLoad;
	private int mainMenu;

	private static LevelManager lManager=null;


	void Awake() {
		// Any second instance is destroyed, so the registered one keeps its input type and scene
		// state.
		if(getLevelManager() != this && getLevelManager() != null) {
			Destroy(gameObject);
		} else {
			lManager = this;
		}
	}

	void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad (this.gameObject);

        StatiscicsManager.initialConfiguration();
		
	}
	
	// Update is called once per frame
	void Update () {
        // GetKeyDown is true only on the frame the key goes down, so one press makes one change.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape backs out one step: quit from mode selection, go to mode selection from
            // either main menu, and return to the last chosen main menu from anywhere else.
            if (Application.loadedLevel== SELECTION_MODE_SCENE)
            {
                Application.Quit();
            }
            else if (Application.loadedLevel>= MAIN_MENU_1 && Application.loadedLevel <= MAIN_MENU_2)
            {
                loadSmothScene(SELECTION_MODE_SCENE);
            }
            else
            {
                loadSmothScene(mainMenu);
            }
        }
	}

	
	public static LevelManager getLevelManager() {
		return lManager;
	}

	public static void loadScreen(string levelName){
		Application.LoadLevel (levelName);
	}

    public void setTypeGamePad()
    {
        typeGame = TYPE_GAMEPAD;
    }
    public void setTypeSensor()
    {
        typeGame = TYPE_SENSORS;
    }
    public void setTypeCardboard()
    {
        typeGame = TYPE_CARDBOARD;
    }

    public int getTypeGame()
    {
        return typeGame;
    }

	public void loadScreen(int levelIndex){
		Application.LoadLevel (levelIndex);
	}

	public void loadMainMenu(){
		// Picks one of the two menu scenes with about equal chance and remembers it, so Escape and
		// performFinalAction return to the same menu.
		float randomNum = Random.Range (0.0f, 1.0f);
		if (randomNum > 0.5f) {
			mainMenu = MAIN_MENU_2;		
		} else {
			mainMenu=MAIN_MENU_1;
		}
		loadSmothScene (mainMenu);
	}

	public void loadLevel(int index){
		loadSmothScene (index);
	}

    public void loadSecretLevel()
    {
        float chance = Random.Range(0.0f, 1.0f);
        if(chance<=0.5f){
            loadSmothScene(LEVEL_SECRET_1);
        }
        else
        {
            loadSmothScene(LEVEL_SECRET_2);
        }
    }

	public void selectCardboardMode(){
        setTypeCardboard();
		loadMainMenu ();

	}


	public void selectGyroscopeMode(){
        setTypeSensor();
		loadMainMenu ();
	}

    public void selectScreenPad()
    {
        setTypeGamePad();
        loadMainMenu();
    }

	public int getSceneToLoad(){
		return sceneToLoad;
	}

	public void setNextScene(int nScene){
		sceneToLoad = nScene;
	}

	public void setNoNextScene(){
		sceneToLoad = NO_SCENE_TO_LOAD;
	}

	/// <summary>
	/// The target is stored before the load because the loading scene reads it in its Start.
	/// Cardboard mode uses the VR loading scene.
	/// </summary>
	public void loadSmothScene(int scene){
		setNextScene (scene);
		if (typeGame==TYPE_CARDBOARD) {
			Application.LoadLevel(VR_LOAD_SCENE);		
		}
		else{
			Application.LoadLevel(NO_VR_LOAD_SCENE);
		}
	}

	public int getLoadedMainMenu(){
		return mainMenu;
	}
}
