using System;
using UnityEngine;

[Serializable]
public class PathController : MonoBehaviour
{
    #region Variables
    public GameObject[] pathList;
    #endregion

    #region Live Cycle
    public virtual void Start() {
        if (pathList.Length <= 0 ){
			Debug.LogError ("Path list empty: " + gameObject.name);
		}
    }
    #endregion

    #region Custom Methods
    /// <summary>
    /// Gets the next path in the array.
    /// </summary>
    /// <returns>The next path.</returns>
    /// <param name='actual'>The actual path.</param>
    public virtual GameObject getNext(GameObject actual) {
        // A null actual starts at the first path.
        if (actual == null) {
            return pathList[0];
        } else {
            // Nodes are matched by transform. The last node or an unknown one gives null.
            for (int i = 0; i < pathList.Length; i++) {
                if ((pathList[i].transform == actual.transform) && (i < pathList.Length - 1)) {
                    return pathList[i + 1];
                }
            }
        }   
        return null;
    }
    
    /// <summary>
    /// Gets the first path in the array.
    /// </summary>
    /// <returns>The first path.</returns>
    public virtual GameObject getFirst() {
        // Throws if pathList is empty; Start only logs that case.
        return pathList[0];
    }
    #endregion
}
