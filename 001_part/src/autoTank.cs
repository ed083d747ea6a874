/*
 * Drives one tracked enemy vehicle along a path of trigger points and makes it shoot, with the
 * same steering, stop-point and shooting-mode flow as the animated enemy, plus track and turret
 * output. Each path-mode Update calls move, which translates the body and sets both MoveTrack
 * components, and may then call a turn, which overrides the track settings for that frame. In
 * shooting mode shootTarget aims either the whole body or, for a movable cannon, the turret
 * through MoveTurret, and it pitches the gun through MoveGun. shootEnabled is the shared fire
 * cooldown.
 */
using UnityEngine;

[System.Serializable]
public class autoTank : MonoBehaviour
{
    public MoveTrack leftTrack;
    public MoveTrack rightTrack;
    public float acceleration = 5;
    public float currentVelocity;
    public float maxSpeed = 5;
    public float rotationSpeed = 15;

    public Transform spawnPoint;
    public GameObject bulletObject;
    public GameObject fireEffect;
    public GameObject pathGen;
    public GameObject targetPlayer;
    public bool tankWithMovableCannon = false;
    public GameObject cannon;
    public GameObject turret;
    public AudioClip shootAudio;

    GameObject nextPos;
    Vector3 direction;
    GameObject auxGameObject;
    bool shootEnabled;
    public bool stopShoot = false;
    public bool stopedToShoot = false;

    public virtual void Start()
    {
        // Both tracks are this tank's own children; clones share a name, so a scene-wide search
        // would find another tank's tracks.
        leftTrack = (MoveTrack)transform.Find("LeftTrack").GetComponent(typeof(MoveTrack));
        rightTrack = (MoveTrack)transform.Find("RightTrack").GetComponent(typeof(MoveTrack));
        continuePath();


        // A helper child placed at the tank's position; calling LookAt on it yields the world
        // rotation toward a point, and the yaw and pitch differences are read from that rotation.
        auxGameObject = new GameObject();
        auxGameObject.transform.parent = transform;
        auxGameObject.name = this.name + "_DIRECTION_TRACKER";
        auxGameObject.transform.position = transform.position;

        float auxTime = Random.Range(5f, 30f);
        shootEnabled = true;
        stopShoot = false;
        stopedToShoot = false;
    }

    public virtual void Update()
    {
        if (!stopedToShoot)
        {
            move();
            if (nextPos != null)
            {
                float grad = calculateDirectionVector();
                // Steering example: with own yaw 80 and the next point at yaw 90, grad is -10, so
                // turnRight adds yaw each frame until the difference is under 1 degree.
                if ((grad > -1) && (grad < 1))
                    moveForward();
                else
                {
                    if (grad < 0)
                        turnRight();
                    else
                        turnLeft();

                }
            }
            else
                stopShoot = true;

            if (shootEnabled)
                checkFire();

            // This has about a 1% chance per frame, so once stopShoot is set, the halt to shoot
            // comes after a random delay.
            if (stopShoot && (Random.Range(0f, 100f) <= 1))
            {
                stopedToShoot = true;
                stopShoot = false;
            }
        }
        else
        {
            shootTarget();
        }

    }

    public virtual void shootTarget()
    {
        stop();

        float grad;
        float up_down;
        auxGameObject.transform.LookAt(targetPlayer.transform);
        // This is the same wrap as in calculateDirectionVector. For example, spawn yaw 350 and
        // target yaw 10 differ by 340, which wraps to -20.
        if (Mathf.Abs(spawnPoint.transform.rotation.eulerAngles.y - auxGameObject.transform.rotation.eulerAngles.y) <= 180)
        {
            grad = spawnPoint.transform.rotation.eulerAngles.y - auxGameObject.transform.rotation.eulerAngles.y;
        }
        else
        {
            grad = Mathf.DeltaAngle(auxGameObject.transform.rotation.eulerAngles.y, spawnPoint.transform.rotation.eulerAngles.y);
        }
        // up_down is the aim's pitch relative to the gun, in [0, 360): under 1 (1 degree below)
        // or over 355 (5 degrees above) fires, under 180 lowers the gun, over 180 raises it.
        up_down = (auxGameObject.transform.rotation.eulerAngles.x - spawnPoint.transform.rotation.eulerAngles.x + 360) % 360;

        if (tankWithMovableCannon)
        {
            // With a movable cannon, targets within 40 degrees of yaw are tracked by the turret,
            // and anything wider turns the whole tank first; for example, grad 25 turns the turret
            // and grad 60 turns the body.
            if ((grad >= -40) && (grad <= 40))
            {
                if ((grad >= -1) && (grad <= 1))
                {
                    // Same firing band as the fixed-cannon branch below; after a shot there is
                    // about a 1-in-5 chance to return to the path.
                    if ((Mathf.Abs(up_down) % 360 < 1) || ((Mathf.Abs(up_down) % 360) > 355))
                    {
                        if (shootEnabled)
                        {
                            fire();
                            if (Random.Range(0f, 5f) <= 1)
                                stopedToShoot = false;
                        }
                    }
                    else
                    {
                        // Pitch under 180 lowers the gun and pitch over 180 raises it, with one
                        // MoveGun call per frame; exactly 180 moves neither.
                        if ((Mathf.Abs(up_down) > 0) && (Mathf.Abs(up_down) < 180))
                            ((MoveGun)cannon.GetComponent(typeof(MoveGun))).cannonDOWN();
                        else
                        {
                            if ((Mathf.Abs(up_down) > 180) && (Mathf.Abs(up_down) < 360))
                                ((MoveGun)cannon.GetComponent(typeof(MoveGun))).cannonUP();
                        }
                    }


                }
                else
                {
                    if (grad < 0)
                        ((MoveTurret)turret.GetComponent(typeof(MoveTurret))).turretRight();
                    else
                        ((MoveTurret)turret.GetComponent(typeof(MoveTurret))).turretLeft();

                }
            }
            else
            {
                if (grad < 0)
                    turnRight();
                else
                    turnLeft();
            }
        }
        else
        {
            // A fixed cannon can only be aimed by turning the whole tank, so yaw must come within
            // 1 degree before pitch is checked.
            if ((grad >= -1) && (grad <= 1))
            {
                if ((Mathf.Abs(up_down) % 360 < 1) || ((Mathf.Abs(up_down) % 360) > 355))
                {
                    if (shootEnabled)
                    {
                        fire();
                        if (Random.Range(0f, 5f) <= 1)
                            stopedToShoot = false;
                    }
                }
                else
                {
                    if ((Mathf.Abs(up_down) > 0) && (Mathf.Abs(up_down) < 180))
                        ((MoveGun)cannon.GetComponent(typeof(MoveGun))).cannonDOWN();
                    else
                    {
                        if ((Mathf.Abs(up_down) > 180) && (Mathf.Abs(up_down) < 360))
                            ((MoveGun)cannon.GetComponent(typeof(MoveGun))).cannonUP();
                    }
                }


            }
            else
            {
                if (grad < 0)
                    turnRight();
                else
                    turnLeft();
            }
        }

    }

    public virtual void OnTriggerEnter(Collider other)
    {
        nextStop(other);
    }
    public virtual void OnTriggerStay(Collider other)
    {
        nextStop(other);
    }
    public virtual void nextStop(Collider other)
    {
        // Only the current target point counts, and continuePath moves nextPos on, so
        // OnTriggerStay on the same point cannot advance twice.
        if (other.gameObject == nextPos)
        {
            // A stop point zeroes the speed once, and the tank starts accelerating again on the
            // following frames.
            if (((positionManager)nextPos.GetComponent(typeof(positionManager))).requestStop())
            {

                stop();
            }
            if (((positionManager)nextPos.GetComponent(typeof(positionManager))).isSectionStopShoot())
            {
                stopShoot = true;
            }
            continuePath();
        }

    }
    public virtual void move()
    {
        transform.Translate(new Vector3(0, 0, currentVelocity * Time.deltaTime));
        // Tracks take the speed as a positive magnitude, with the direction in GearStatus: 1
        // forward, 2 reverse and 0 stopped; in the stopped case the speed is left as it was.
        if (currentVelocity > 0)
        {
            leftTrack.speed = currentVelocity;
            leftTrack.GearStatus = 1;
            rightTrack.speed = currentVelocity;
            rightTrack.GearStatus = 1;
        }
        else
        {
            if (currentVelocity < 0)
            {
                leftTrack.speed = -currentVelocity;
                leftTrack.GearStatus = 2;
                rightTrack.speed = -currentVelocity;
                rightTrack.GearStatus = 2;
            }
            else
            {
                leftTrack.GearStatus = 0;
                rightTrack.GearStatus = 0;
            }
        }
        // While driving, the turret is pulled back toward centre every frame; this runs only in
        // path mode, because shooting mode never calls move.
        if (turret)
            ((MoveTurret)turret.GetComponent(typeof(MoveTurret))).toCenter();
    }
    public virtual void moveForward()
    {
        // The cap is checked before adding, so speed can exceed maxSpeed by one step; for example,
        // 4.99 + 5 × 0.02 = 5.09.
        if (currentVelocity <= maxSpeed)//controls max speed
            currentVelocity = currentVelocity + acceleration * Time.deltaTime;
    }
    public virtual void moveBackward()
    {
        if (currentVelocity >= -maxSpeed)//controls max speed
            currentVelocity = currentVelocity - acceleration * Time.deltaTime;
    }
    public virtual void stop()
    {
        // Only the speed is zeroed; the tracks keep their last speed and gear until move or a turn
        // sets them again.
        currentVelocity = 0;

    }
    public virtual void turnRight()
    {
        // Turning in place runs the tracks in opposite gears at rotationSpeed: here the left track
        // goes forward and the right in reverse, and turnLeft is the mirror.
        transform.Rotate(new Vector3(0, rotationSpeed * Time.deltaTime, 0));
        leftTrack.speed = rotationSpeed;
        leftTrack.GearStatus = 1;
        rightTrack.speed = rotationSpeed;
        rightTrack.GearStatus = 2;
    }
    public virtual void turnLeft()
    {
        transform.Rotate(new Vector3(0, -rotationSpeed * Time.deltaTime, 0));
        leftTrack.speed = rotationSpeed;
        leftTrack.GearStatus = 2;
        rightTrack.speed = rotationSpeed;
        rightTrack.GearStatus = 1;
    }
    public virtual void fire()
    {
        // The cooldown lasts 2 to 6 seconds and covers both checkFire and shootTarget;
        // enableShooting is invoked by name, so renaming it leaves shooting off.
        shootEnabled = false;
        Instantiate(fireEffect, spawnPoint.position, spawnPoint.rotation);
        Instantiate(bulletObject, spawnPoint.position, spawnPoint.rotation);
        AudioSource.PlayClipAtPoint(shootAudio, spawnPoint.position);
        float auxTime = Random.Range(2f, 6f);
        Invoke("enableShooting", auxTime);
    }
    public virtual void enableShooting()
    {
        shootEnabled = true;
    }

    public virtual void continuePath()
    {
        nextPos = ((PathController)pathGen.GetComponent(typeof(PathController))).getNext(nextPos);
    }

    /// <summary>
    /// Returns the yaw difference in degrees. When the plain difference is over 180, it is
    /// wrapped into [-180, 180].
    /// </summary>
    public virtual float calculateDirectionVector()
    {
        // Measured from the tracker child, which stays at the tank's position; turning it with
        // LookAt does not rotate the tank.
        auxGameObject.transform.LookAt(nextPos.transform);
        if (Mathf.Abs(transform.rotation.eulerAngles.y - auxGameObject.transform.rotation.eulerAngles.y) <= 180)
        {
            return (transform.rotation.eulerAngles.y - auxGameObject.transform.rotation.eulerAngles.y);
        }
        else
        {
            return Mathf.DeltaAngle(auxGameObject.transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.y);
        }
    }

    public virtual void checkFire()
    {
        // The ray starts at the body and points along the body's forward axis rather than the
        // spawn point's, with unlimited range; it fires only when the first hit is named
        // GAME_CONTROL.
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        if (Physics.Raycast(transform.position, fwd, out hit))
        {
            if (hit.transform.name == "GAME_CONTROL")
            {
                fire();
            }
        }
    }

    public virtual void setPathGen(GameObject path)
    {
        pathGen = path;
    }
}
