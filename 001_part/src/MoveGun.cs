/*
 * Tilts the gun about its local x axis at speed degrees per second for each call, tracking the
 * elevation in curRotation within -5 to 45.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveGun : MonoBehaviour
{
    #region Variables
    public float speed;
    public float curRotation;
    #endregion

    #region Live Cycle
    public MoveGun() {
        speed = 15;
    }
    #endregion

    #region Custom Methods
    /// <summary>
    /// Moves the gun down.
    /// </summary>
    public virtual void cannonDOWN() {
        // The limit is checked before stepping, so one frame can overshoot, e.g. 0.25 degrees at
        // speed 15 and 60 fps.
        if (curRotation > -5) {
            transform.Rotate(new Vector3(speed * Time.deltaTime, 0, 0));
            curRotation -= speed * Time.deltaTime;
        }
    }
    
    /// <summary>
    /// Moves the gun up.
    /// </summary>
    public virtual void cannonUP() {
        if (curRotation < 45) {
            transform.Rotate(new Vector3(-speed * Time.deltaTime, 0, 0));
            curRotation += speed * Time.deltaTime;
        }
    }
    #endregion
}
