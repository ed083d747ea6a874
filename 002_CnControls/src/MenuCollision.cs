/*
 * Handles poster selection in the main menu by casting a ray along this object's forward axis.
 * Start collects the wall posters, the secret-level poster and the mode-change sprite, and in
 * Cardboard mode hooks selectLevel to the SDK trigger. Each frame, Update resets those sprites to
 * white and tints whatever the ray hits. In gamepad mode it also turns this object with the stick
 * and selects on Jump. selectLevel repeats the raycast to load, unlock or cancel an unlock, switch
 * mode, or enter the secret level.
 */
using UnityEngine;
using System.Collections.Generic;
using CnControls;

public class MenuCollision : MonoBehaviour {

	/// <summary>
	/// Degrees per second at full stick deflection, scaled by Time.deltaTime.
	/// </summary>
	public float speedRotation = 50.0f;
	
	
	private List<GameObject> posters;

    private LevelManager lManager;
    private PosterWall pWall;

    private SecretLevelController secretLevelC;
    private GameObject secretLevelPoster;

    private SpriteRenderer changeMode;

	// Use this for initialization
	void Start () {
        lManager=FindObjectOfType<LevelManager>();

		pWall = FindObjectOfType<PosterWall> ();
        if (!pWall)
        {
            Debug.LogError(this.name+" No posterWall detected");
        }
        else
        {
            posters = new List<GameObject>();
            // List order follows the wall's index. That index is both the lock id in
            // StatiscicsManager and the offset from LevelManager.LEVEL_1.
            for (int i = 0; i < pWall.getAmountOfPosters(); i++)
            {
                posters.Add(pWall.getPoster(i));
            }
        }
        
        secretLevelC = FindObjectOfType<SecretLevelController>();
        if (!secretLevelC)
        {
            Debug.LogError("Secret level controller not found");
        }
        else
        {
            bool fingerFound = false;
            // The first child tagged VR_USER_FINGER is the secret level poster.
            for (int i = 0; i < secretLevelC.transform.childCount && !fingerFound; i++)
            {
                if (secretLevelC.transform.GetChild(i).tag == "VR_USER_FINGER")
                {
                    secretLevelPoster = secretLevelC.transform.GetChild(i).gameObject;
                    fingerFound = true;
                }
            }
        }
		changeMode = FindObjectOfType<ChangeMode>().getRenderer();

        if (lManager.getTypeGame() == LevelManager.TYPE_CARDBOARD)
        {
            // Only Cardboard subscribes here; gamepad selection goes through Jump in Update.
            Cardboard.SDK.OnTrigger += selectLevel;
        }

    }

	// Update is called once per frame
	void Update () {

        if(lManager.getTypeGame()==LevelManager.TYPE_GAMEPAD){
    		if (CnInputManager.GetButtonDown ("Jump")) {
    			selectLevel ();
    		}
			// Pitch turns around the local left axis and yaw around world up, so yawing does not
			// tilt the view sideways.
			transform.Rotate(Vector3.left * CnInputManager.GetAxis("Vertical") * speedRotation * Time.deltaTime);
			transform.Rotate(Vector3.up * CnInputManager.GetAxis("Horizontal") * speedRotation * Time.deltaTime, Space.World);


        }

		// Every highlight goes back to white before the hit object is tinted below, so a tint
		// lasts only while it is aimed at.
		for (int i = 0; i < posters.Count; i++) {
			posters[i].GetComponent<SpriteRenderer>().color=Color.white;
            secretLevelPoster.GetComponent<SpriteRenderer>().color = Color.white;
            for (int j = 0; j < posters[i].transform.childCount; j++)
            {
                if (posters[i].transform.GetChild(j).tag == "unlockTag")
                {
                    GameObject unlockGUI = posters[i].transform.GetChild(j).gameObject;
                    for(int k = 0; k < unlockGUI.transform.childCount; k++)
                    {
                        unlockGUI.transform.GetChild(k).GetComponent<SpriteRenderer>().color = Color.white;
                    }
                }
            }
		}

		changeMode.color = Color.white;
		Vector3 fwd = transform.TransformDirection (Vector3.forward);
		RaycastHit hit;
		if (Physics.Raycast (transform.position, fwd, out hit)) {
            // Posters and the mode button turn yellow, the accept button of an unlock dialog turns
            // yellow, and its cancel button turns red.
            if (hit.transform.tag == "VR_USER_FINGER")
            {
                if (hit.transform.gameObject == changeMode.gameObject)
                {
                    changeMode.color = Color.yellow;
                }
                if (hit.transform.gameObject==secretLevelPoster)
                {
                    secretLevelPoster.GetComponent<SpriteRenderer>().color = Color.yellow;
                }
                else
                {
                    for (int i = 0; i < posters.Count; i++)
                    {
                        if (posters[i] == hit.transform.gameObject)
                        {
                            posters[i].GetComponent<SpriteRenderer>().color = Color.yellow;
                        }
                    }
                }
            }
            else if (hit.transform.tag == "unlockTagAccept")
            {
                hit.transform.gameObject.GetComponent<SpriteRenderer>().color = Color.yellow;
            }
            else if (hit.transform.tag == "unlockTagCancel")
            {
                hit.transform.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
            }
				
		}
	}

    public void selectLevel()
    {
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        if (Physics.Raycast(transform.position, fwd, out hit))
        {
            if (hit.transform.tag == "VR_USER_FINGER")
            {
                for (int i = 0; i < posters.Count; i++)
                {
                    if (posters[i] == hit.transform.gameObject)
                    {
                        // A true result loads LEVEL_1 + i, so poster 2 opens scene 7 (LEVEL_3).
                        // Otherwise the poster spawns its unlock dialog.
                        if (StatiscicsManager.getLevelLock(i))
                        {
                            lManager.loadLevel(LevelManager.LEVEL_1 + i);
                        }
                        else
                        {
                            hit.transform.gameObject.GetComponent<posterController>().createUnlocker();
                        }
                    }
                }
                if (hit.transform.gameObject == changeMode.gameObject)
                {
                    lManager.loadSmothScene(LevelManager.SELECTION_MODE_SCENE);
                }
            }
            else if (hit.transform.tag == "unlockTagAccept")
            {
                // The dialog's controller sits on the hit button's parent. The poster wall and the
                // statistics wall are refreshed after the unlock.
                hit.transform.parent.gameObject.GetComponent<UnlockerController>().unlockLevel();
                pWall.updatePosterWall();
                FindObjectOfType<StatisticWall>().updateStatistics();
            }
            else if (hit.transform.tag == "unlockTagCancel")
            {
                hit.transform.parent.gameObject.GetComponent<UnlockerController>().cancelUnlock();
            }
            // This is checked apart from the tag branches. The SecretLevelController is taken from
            // the poster's parent, which matches Start finding the poster among that controller's
            // children.
            if (hit.transform.gameObject == secretLevelPoster)
            {
                hit.transform.parent.gameObject.GetComponent<SecretLevelController>().accessSecretLevel();
            }
        }
    }

    public int getAmountOfPosters(){
		return posters.Count;
	}
}
