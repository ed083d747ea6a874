using System;
using UnityEngine;

/// <summary>
/// Drives the demo tank from the keys the demo screens list: arrows move and turn the hull and run
/// the tracks, A/D turn the turret, W/S move the gun, Space fires.
/// </summary>
[Serializable]
public class MoveTank : MonoBehaviour
{
    #region Variables
    public float speed;
    public float rotationSpeed;
    public MoveTrack leftTrack;
    public MoveTrack rightTrack;
    public MoveTurret turret;
    public MoveGun gun;
    public Transform spawnPoint;
    public GameObject bulletObject;
    public GameObject fireEffect;
    public AudioClip shootAudio;
    #endregion

    #region Live Cycle
    public MoveTank() {
        speed = 5;
        rotationSpeed = 15;
    }

    public virtual void Update() {
        // Gears as autoTank sets them: 1 forward, 2 reverse, 0 idle; turning runs the tracks in
        // opposite gears.
        int leftGear = 0;
        int rightGear = 0;
        if (Input.GetKey(KeyCode.UpArrow)) {
            transform.Translate(new Vector3(0, 0, speed * Time.deltaTime));
            leftGear = rightGear = 1;
        } else if (Input.GetKey(KeyCode.DownArrow)) {
            transform.Translate(new Vector3(0, 0, -speed * Time.deltaTime));
            leftGear = rightGear = 2;
        }
        if (Input.GetKey(KeyCode.RightArrow)) {
            transform.Rotate(new Vector3(0, rotationSpeed * Time.deltaTime, 0));
            leftGear = 1;
            rightGear = 2;
        } else if (Input.GetKey(KeyCode.LeftArrow)) {
            transform.Rotate(new Vector3(0, -rotationSpeed * Time.deltaTime, 0));
            leftGear = 2;
            rightGear = 1;
        }
        leftTrack.speed = rightTrack.speed = leftGear == rightGear ? speed : rotationSpeed;
        leftTrack.GearStatus = leftGear;
        rightTrack.GearStatus = rightGear;

        if (Input.GetKey(KeyCode.A)) {
            turret.turretLeft();
        } else if (Input.GetKey(KeyCode.D)) {
            turret.turretRight();
        }
        if (Input.GetKey(KeyCode.W)) {
            gun.cannonUP();
        } else if (Input.GetKey(KeyCode.S)) {
            gun.cannonDOWN();
        }
        if (Input.GetKeyDown(KeyCode.Space)) {
            fire();
        }
    }
    #endregion

    #region Custom Methods
    /// <summary>
    /// Fires a Ball from the spawn point with the fire effect and sound.
    /// </summary>
    public virtual void fire() {
        Instantiate(fireEffect, spawnPoint.position, spawnPoint.rotation);
        Instantiate(bulletObject, spawnPoint.position, spawnPoint.rotation);
        AudioSource.PlayClipAtPoint(shootAudio, spawnPoint.position);
    }
    #endregion
}
