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
		// Both yaws are in [0, 360), so the difference is in [0, 360) and ignores which side is
		// ahead.
		float difference = Mathf.Abs(transform.parent.rotation.eulerAngles.y - transform.rotation.eulerAngles.y);
		
		if (difference > 3) {
			turretLeft();
		} else if ((difference > 180) || (difference < 357)) {
			turretRight();
		}
	}
    #endregion
}
