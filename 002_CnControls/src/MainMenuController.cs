/*
 * Sets up the main menu for the input type stored in LevelManager. The Cardboard and sensor menu
 * rigs spawn at this object's position as its children, while the pad rig keeps the prefab's own
 * transform. An assigned skybox material replaces the scene skybox.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
    private LevelManager lManager;
    public GameObject CB_MAINMENU_CONTROLLER;
    public GameObject SENSOR_MAINMENU_CONTROLLER;
    public GameObject PAD_MAINMENU_CONTROLLER;
    public Material skyboxMaterial;


	// Use this for initialization
	void Start () {
        lManager=FindObjectOfType<LevelManager>();
        // With no LevelManager, only an error is logged and no rig is spawned; the skybox step
        // still runs.
        if (!lManager){
            Debug.LogError(string.Format("{0} NO LEVEL MANAGER FOUND", this.name));
        }
        else if (lManager.getTypeGame() == LevelManager.TYPE_CARDBOARD)
        {
            GameObject typePlayer = Instantiate(CB_MAINMENU_CONTROLLER, this.transform.position, Quaternion.identity) as GameObject;
            typePlayer.transform.parent = this.transform;
        }
        else if (lManager.getTypeGame() == LevelManager.TYPE_GAMEPAD)
        {
            Instantiate(PAD_MAINMENU_CONTROLLER);

        }
        else if(lManager.getTypeGame() == LevelManager.TYPE_SENSORS)
        {
            GameObject typePlayer = Instantiate(SENSOR_MAINMENU_CONTROLLER, this.transform.position, Quaternion.identity) as GameObject;
            typePlayer.transform.parent = this.transform;
        }
        if (skyboxMaterial)
        {
            RenderSettings.skybox = skyboxMaterial;
        }
	}

}
