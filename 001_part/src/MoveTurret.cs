using System;
using UnityEngine;

/// <summary>
/// speed is yaw in degrees per second about the turret's local up axis.
/// </summary>
[Serializable]
public class MoveTurret : MonoBehaviour
{
    #region Variables
    public float speed;
    #endregion

    #region Live Cycle
    public MoveTurret() {
        speed = 20;
    }
    #endregion

    #region Custom Methods
    /// <summary>
    /// Moves the turret right.
    /// </summary>
    public virtual void turretRight(){
        transform.Rotate(new Vector3(0, speed * Time.deltaTime, 0));
    }

    /// <summary>
    /// Moves the turret left.
    /// </summary>
    public virtual void turretLeft(){
        transform.Rotate(new Vector3(0, -speed * Time.deltaTime, 0));
    }

    /// <summary>
    /// Moves the turret to center.
    /// </summary>
    public virtual void toCenter() {
		// The signed shortest angle from the turret to the hull, so it turns the short way and
		// stops within 3 degrees.
		float difference = Mathf.DeltaAngle(transform.rotation.eulerAngles.y, transform.parent.rotation.eulerAngles.y);
		
		if (difference > 3) {
			turretRight();
		} else if (difference < -3) {
			turretLeft();
		}
	}
    #endregion
}
