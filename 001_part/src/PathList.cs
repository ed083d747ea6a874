using System;
using UnityEngine;

[Serializable]
public class PathList : MonoBehaviour
{
    #region Variables
    //List of paths
    public GameObject[] pathList;
    //List of tanks with the corresponding path
    public int[] amountOfTanks;
    //List of the available tanks in the actual level
    public GameObject[] levelAvailableTanks;

    //0 - easy, 1 - normal, 2 - hard, 3 - extreme
    public int difficulty;

    int EASY_MODE;
    int NORMAL_MODE;
    int HARD_MODE;
    int EXTREME_MODE;

    public GameObject TankContainer;

    //Easy mode the time will be random beetween 10 and 15 seconds
    public int EASY_MODE_MIN;
    public int EASY_MODE_MAX;
    //Normal mode the time will be random beetween 5 and 10 seconds
    public int NORMAL_MODE_MIN;
    public int NORMAL_MODE_MAX;
    //Hard mode the time will be random beetween 2 and 5 seconds
    public int HARD_MODE_MIN;
    public int HARD_MODE_MAX;
    //Extreme mode the time will be random beetween 1 and 2 seconds
    public int EXTREME_MODE_MIN;
    public int EXTREME_MODE_MAX;
    #endregion

    #region Live Cycle
    /// <summary>
    /// EASY_MODE keeps its default 0, matching difficulty 0.
    /// </summary>
    public PathList() {
        NORMAL_MODE = 1;
        HARD_MODE = 2;
        EXTREME_MODE = 3;
        EASY_MODE_MIN = 10;
        EASY_MODE_MAX = 15;
        NORMAL_MODE_MIN = 5;
        NORMAL_MODE_MAX = 10;
        HARD_MODE_MIN = 2;
        HARD_MODE_MAX = 5;
        EXTREME_MODE_MIN = 1;
        EXTREME_MODE_MAX = 2;
    }

    public virtual void Start() {
        // createTank indexes pathList with positions from amountOfTanks, so both need the same
        // length.
        if (pathList.Length != amountOfTanks.Length) {
			Debug.LogError ("TANK MANAGER: PATH LIST AND AMOUNT OF TANKS ASSOCIATED ARE NOT THE SAME");
		}
		
		if (levelAvailableTanks.Length <= 0) {
			Debug.LogError ("TANK MANAGER: NO TANKS AVAILABLE IN THE LEVEL INITIALIZATION");
		}
		
		//Reset Amount Of Tanks Array
		for (int i = 0; i < amountOfTanks.Length; i++) {
			amountOfTanks[i] = 0;
		}
		
		createTank();
    }

    public virtual void Update() {
        
    }
    #endregion
    
    #region Custom Methods
    /// <summary>
    /// Spawns one tank and schedules itself again. Invoke finds it by name, so renaming breaks the
    /// loop.
    /// </summary>
    public virtual void createTank() {
		int pos = 0;
		
		// Not strictly the emptiest path. Each path with fewer tanks than the current pick
		// replaces it with a 1 in 2 chance.
		for (int i = 0; i < amountOfTanks.Length; i++) {
			if ((amountOfTanks[i] < amountOfTanks[pos]) && (UnityEngine.Random.Range(0.0f,2.0f) < 1)) {
				pos = i;
			}
		}
		
		//Tank that will be created index
		int tankIndex = UnityEngine.Random.Range(0,levelAvailableTanks.Length);
		
		//Test if the first node of the selected path is not occupied
		if (!((positionManager) (((PathController) pathList[pos].GetComponent(typeof(PathController))).getFirst().GetComponent(typeof(positionManager)))).isOccupied()) {
				
			// Spawns at the path object's position, not at its first node.
			GameObject instance = Instantiate(levelAvailableTanks[tankIndex], pathList[pos].transform.position, Quaternion.identity) as GameObject;
				
			((autoTank) instance.GetComponent(typeof(autoTank))).setPathGen (pathList[pos]); 

			instance.transform.parent = TankContainer.transform;

			//Increment the amount of tanks with this pathway
			amountOfTanks[pos] = amountOfTanks[pos] + 1;
			
			int min = 0;
			int max = 0;
				
			if (difficulty == EASY_MODE)
			{
				min = EASY_MODE_MIN;
				max = EASY_MODE_MAX;
			}
			else if (difficulty == NORMAL_MODE)
			{
				min = NORMAL_MODE_MIN;
				max = NORMAL_MODE_MAX;
			}
			else if (difficulty == HARD_MODE)
			{
				min = HARD_MODE_MIN;
				max = HARD_MODE_MAX;
			} 
			else if (difficulty == EXTREME_MODE)
			{
				min = EXTREME_MODE_MIN;
				max = EXTREME_MODE_MAX;
			} 
			
			// Excludes max, so easy waits 10 to 14 seconds. An unknown difficulty leaves both at 0
			// and gives no delay.
			int timeIntervalRand = UnityEngine.Random.Range(min, max);

			Invoke ("createTank", timeIntervalRand);
						
		} else {
			// The first node is taken, so it tries again in one second without counting a tank.
			Invoke("createTank",1);
		}	
	}
    #endregion
}
