/*
 * Holds only Inspector data: tank prefabs, a difficulty value and a paths object.
 */
using UnityEngine;

[System.Serializable]
public class tankManager : MonoBehaviour
{

    public GameObject[] tankArray;
    public int difficulty;
	public GameObject levelPaths;
}
