/*
 * Spawns enemies from randomly chosen prefabs onto one of several paths, on a repeating timer.
 * Start reports any mismatch between the path and count arrays, resets every count to zero and
 * makes the first createTank call. After that, createTank reschedules itself by name with Invoke.
 * Each call picks a path that tends toward lower spawn counts. It spawns only if that path's first
 * point reports no occupant, and otherwise retries one second later.
 */
using UnityEngine;

[System.Serializable]
public class PathList4Sheep : MonoBehaviour
{
    public GameObject[] pathList;

    public int[] amountOfTanks;

    public GameObject[] levelAvailableTanks;

    public int difficulty;

    private int EASY_MODE = 0;
    private int NORMAL_MODE = 1;
    private int HARD_MODE = 2;
    private int EXTREME_MODE = 3;

    public GameObject TankContainer;
    public int EASY_MODE_MIN = 10;
    public int EASY_MODE_MAX = 15;
    public int NORMAL_MODE_MIN = 5;
    public int NORMAL_MODE_MAX = 10;
    public int HARD_MODE_MIN = 2;
    public int HARD_MODE_MAX = 5;
    public int EXTREME_MODE_MIN = 1;
    public int EXTREME_MODE_MAX = 2;


    public virtual void Start()
    {
        if (pathList.Length != amountOfTanks.Length)
        {
            Debug.LogError("TANK MANAGER: PATH LIST AND AMOUNT OF TANKS ASSOCIATED ARE NOT THE SAME");
        }
        if (levelAvailableTanks.Length <= 0)
            Debug.LogError("TANK MANAGER: NO TANKS AVAILABLE IN THE LEVEL INITIALIZATION");


        // Counts set in the Inspector are discarded, so they only track spawns made since Start,
        // and nothing here lowers them.
        for (int i = 0; i < amountOfTanks.Length; i++)
            amountOfTanks[i] = 0;

        createTank();

    }

    public virtual void Update()
    {

    }

    public virtual void createTank()
    {
        // Scans for a path with fewer spawns than the current pick and takes it on a coin flip, so
        // the least-used path is likely but not certain: with counts [2, 0, 1], losing the flip at
        // index 1 leaves index 0, and index 2 may then win.
        int menor = 0;
        for (int i = 0; i < amountOfTanks.Length; i++)
        {
            if (amountOfTanks[i] < amountOfTanks[menor])
                if (Random.Range(0.0f, 2.0f) < 1.0f) //introduces some randomness in path selection, when there are more paths left vacant
                    menor = i;
        }
        int tipoTanqueAux = Random.Range(0, levelAvailableTanks.Length);



        if (!((positionManager)((PathController)pathList[menor].GetComponent(typeof(PathController))).getFirst().GetComponent(typeof(positionManager))).isOccupied())
        {
            GameObject sheepObject = (GameObject)Instantiate(levelAvailableTanks[tipoTanqueAux], pathList[menor].transform.position, Quaternion.identity);
            ((autoSheep)sheepObject.GetComponent(typeof(autoSheep))).setPathGen(pathList[menor]);
            sheepObject.transform.parent = TankContainer.transform;
            amountOfTanks[menor] = amountOfTanks[menor] + 1;
            int min_time = 0;
            int max_time = 0;

            if (difficulty == EASY_MODE)
            {
                min_time = EASY_MODE_MIN;
                max_time = EASY_MODE_MAX;
            }
            else
            {
                if (difficulty == NORMAL_MODE)
                {
                    min_time = NORMAL_MODE_MIN;
                    max_time = NORMAL_MODE_MAX;
                }
                else
                {
                    if (difficulty == HARD_MODE)
                    {
                        min_time = HARD_MODE_MIN;
                        max_time = HARD_MODE_MAX;
                    }
                    else
                    {
                        if (difficulty == EXTREME_MODE)
                        {
                            min_time = EXTREME_MODE_MIN;
                            max_time = EXTREME_MODE_MAX;
                        }
                    }
                }
            }

            // Both bounds are ints, so the integer overload runs and excludes the maximum: easy
            // waits 10 to 14 whole seconds, and extreme (1, 2) always waits 1. Any other
            // difficulty leaves both at 0, which gives no delay.
            float auxTime = Random.Range(min_time, max_time);

            // Invoke takes the method name as a string, so renaming createTank stops the spawn
            // loop.
            Invoke("createTank", auxTime);
        }
        else
        {
            Invoke("createTank", 1);
        }
    }
}
