using System;
using UnityEngine;

/// <summary>
/// Scrolls the track material's texture by speed units per second. GearStatus is set by the
/// driver: 0 idle, 1 forward, 2 reverse.
/// </summary>
[Serializable]
public class MoveTrack : MonoBehaviour
{
    #region Variables
    public float speed;
    public int GearStatus;
    #endregion

    #region Live Cycle
    public virtual void Update() {
        Material track = GetComponent<Renderer>().material;
        if (GearStatus == 1) {
            track.mainTextureOffset += new Vector2(0, speed * Time.deltaTime);
        } else if (GearStatus == 2) {
            track.mainTextureOffset -= new Vector2(0, speed * Time.deltaTime);
        }
    }
    #endregion
}
