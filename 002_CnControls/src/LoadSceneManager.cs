/*
 * Runs in the loading scene. It reads the scene index left by LevelManager, clears it and loads
 * that scene, or picks a main menu when none was set. It also schedules a repeating loading-dots
 * animation, on the TextMesh in Cardboard mode and on the UI Text otherwise.
 */
using UnityEngine;

public class LoadSceneManager : MonoBehaviour {
	public UnityEngine.UI.Text loadingText;
	private int amountOfPoints;
    private int nextScene;
	private LevelManager lManager;
    public TextMesh loadingTextMesh;


	void Start(){
		lManager=FindObjectOfType<LevelManager>();
		amountOfPoints = 0;
		Invoke ("changePoints", 1.0f);
        loadNextScene();
	}

    private void changePoints(){
        if (lManager.getTypeGame() == LevelManager.TYPE_CARDBOARD)
        {
            loadingTextMesh.text = "Loading";
            if (amountOfPoints == 1)
            {
                loadingTextMesh.text += ".";
            }
            else if (amountOfPoints == 2)
            {
                loadingTextMesh.text += "..";
            }
            else if (amountOfPoints == 3)
            {
                loadingTextMesh.text += "...";
            }
        }
        else
        {
            loadingText.text = "Loading";
            if (amountOfPoints == 1)
            {
                loadingText.text += ".";
            }
            else if (amountOfPoints == 2)
            {
                loadingText.text += "..";
            }
            else if (amountOfPoints == 3)
            {
                loadingText.text += "...";
            }
        }
		// Cycles 0, 1, 2, 3, so every half second the text shows no dots, then one, two, three,
		// and starts over.
		amountOfPoints = (amountOfPoints + 1) % 4;
		Invoke ("changePoints",0.5f);
	}

    private void loadNextScene()
    {
		// The stored target is cleared in both branches. A later visit to the loading scene
		// without a new target therefore falls back to the main menu.
		nextScene = lManager.getSceneToLoad ();
		if(nextScene==LevelManager.NO_SCENE_TO_LOAD){
			lManager.setNoNextScene();
			lManager.loadMainMenu();
		}
		else{
			lManager.setNoNextScene();
			lManager.loadScreen(nextScene);
		}
	}
}
