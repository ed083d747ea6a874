/*
 * Lets the user browse an array of tank prefabs with one instantiated at a time at a fixed spot.
 * The previous and next buttons step currentTankIdx through tankList, wrapping at both ends, and
 * call SpawnTank. SpawnTank replaces the tank held in currentTankObj. The label shows that tank's
 * name and its 1-based position.
 */
using System;
using UnityEngine;

[Serializable]
public class Demo2Ctl : MonoBehaviour
{
    #region Variables
    public GameObject[] tankList;
    public GameObject currentTankObj;
    public int currentTankIdx;
    #endregion

    #region Live Cycle
    public virtual void Start() {
        // SpawnTank indexes tankList directly, so it needs at least one entry.
        currentTankIdx = 0;
        SpawnTank();
    }

    public virtual void Update() {

    }

    public virtual void OnGUI() {
        // Current Tank Info
        if (currentTankObj) {
            // Instantiated objects take the prefab name with a (Clone) suffix, and that name is
            // shown here.
            GUI.Label(
                new Rect(
                    Screen.width / 2 - 120, 
                    Screen.height - 140, 
                    350, 
                    50), 
                currentTankObj.name
                + "  ("
                + (currentTankIdx + 1)
                + "/"
                + tankList.Length
                + ")");
        }

        // Go to Demo1 Button
        if (GUI.Button(
                new Rect(
                    Screen.width / 2 - 100,
                    Screen.height - 60,
                    200,
                    50),
                "Go to Demo1"))
        {
            Application.LoadLevel("Demo1");
        }

        // Tank Select Previous Button
        if (GUI.Button(
                new Rect(
                    100, 
                    Screen.height - 160, 
                    100, 
                    50), 
                "<=="))
        {
            currentTankIdx--;
            // Below zero wraps to the last entry, e.g. with 4 tanks, index 0 becomes 3.
            if (0 > currentTankIdx) {
                currentTankIdx = tankList.Length - 1;
            }

            SpawnTank();
        }

        // Tank Select Next Button
        if (GUI.Button(
                new Rect(
                    Screen.width - 200, 
                    Screen.height - 160, 
                    100, 
                    50), 
                "==>"))
        {
            currentTankIdx++;
            // Past the end wraps back to the start, e.g. with 4 tanks, index 3 becomes 0.
            if (currentTankIdx > tankList.Length - 1) {
                currentTankIdx = 0;
            }

            SpawnTank();
        }

        // Key Description String
        GUI.Label(
            new Rect(
                Screen.width / 2 - 200, 
                Screen.height - 95, 
                420, 
                50 ),
            "Arraow : Tank Move, A,D Turret Move, W,S : Gun Move, Space : Fire");
    }
    #endregion
    
    #region Custom Methods
    /// <summary>
    /// Spawns the currently indexed //tankList[currentTankIdx]// into scene.
    /// </summary>
    public virtual void SpawnTank() {
		// Destroy currently spawned tank
        if (currentTankObj) {
            // DestroyImmediate removes the old tank at once, so it is gone before its replacement
            // is created in the same call.
            DestroyImmediate(currentTankObj);
        }

        // Spawn a new tank 
        currentTankObj = Instantiate(
            tankList[currentTankIdx], 
            new Vector3(
                153.0f, 
                0.0f, 
                141.2f), 
            Quaternion.AngleAxis(
                -175.0f, 
                Vector3.up)) as GameObject;
	}
    #endregion
}
