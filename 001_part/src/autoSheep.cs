/*
 * Drives one animated enemy along a path of trigger points and makes it shoot. Update moves the
 * body at its current speed and steers toward nextPos, which the trigger callbacks advance through
 * the path's PathController. Reaching the path end or a point flagged for shooting sets stopShoot,
 * which each frame has about a 1% chance of turning into stopedToShoot. In that mode shootTarget
 * holds the enemy still, turns it toward targetPlayer and fires once aligned. fire and
 * enableShooting share shootEnabled as a cooldown.
 */
using UnityEngine;

[System.Serializable]
public class autoSheep : MonoBehaviour
{
    public GameObject sheep;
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
    public AudioClip shootAudio;

    GameObject nextPos;
    Vector3 direction;
    /// <summary>
    /// Used only as a LookAt probe for steering and aiming, so it must be assigned before Update
    /// runs; the angles are measured from its own position.
    /// </summary>
    public GameObject auxGameObject;
    bool shootEnabled;
    public bool stopShoot = false;
    public bool stopedToShoot = false;

    public virtual void Start()
    {
        continuePath();

        float auxTime = Random.Range(5f, 30f);
        shootEnabled = true;
        stopShoot = false;
        stopedToShoot = false;

        if (auxGameObject)
            Debug.Log("Exists the auxGameObject with name: " + auxGameObject.name);
        else
            Debug.Log("Doesn't exists the auxGameObject");
    }

    public virtual void Update()
    {
        if (currentVelocity > 1)
        {
            sheep.GetComponent<Animation>().CrossFade("walk");
        }

        if (!stopedToShoot)
        {
            move();
            if (nextPos != null)
            {
                float grad = calculateDirectionVector();
                // A heading within 1 degree of the next point accelerates; otherwise the body
                // turns while move keeps it travelling at its current speed.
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

            // Random.Range(0, 100) <= 1 holds on about one frame in 100, so the switch to shooting
            // comes after a random delay rather than at once.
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
        // Called every frame while stopped to shoot, so speed stays 0 and the idle clip is
        // requested again each time.
        stop();

        float grad;
        float up_down;
        auxGameObject.transform.LookAt(targetPlayer.transform);
        if (Mathf.Abs(spawnPoint.transform.rotation.eulerAngles.y - auxGameObject.transform.rotation.eulerAngles.y) <= 180)
        {
            grad = spawnPoint.transform.rotation.eulerAngles.y - auxGameObject.transform.rotation.eulerAngles.y;
        }
        else
        {
            grad = Mathf.DeltaAngle(auxGameObject.transform.rotation.eulerAngles.y, spawnPoint.transform.rotation.eulerAngles.y);
        }
        // Adding 360 before the modulo keeps the result in [0, 360); for example, a pitch of 2
        // against a gun at 5 gives 357, which counts as aimed.
        up_down = (auxGameObject.transform.rotation.eulerAngles.x - spawnPoint.transform.rotation.eulerAngles.x + 360) % 360;




        if ((grad >= -1) && (grad <= 1))
        {
            // Pitch is accepted only within 1 degree below or 5 degrees above the gun.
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
                // Pitch offsets under 180 lower the gun and those over 180 raise it, with one
                // MoveGun step per frame until the offset is inside the accepted band.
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
        // Both trigger callbacks funnel here, but only the current target point counts;
        // continuePath then moves nextPos on, so staying inside the same trigger does not advance
        // twice.
        if (other.gameObject == nextPos)
        {
            // A stop point only zeroes the speed; Update accelerates again from the next frame.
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
    }
    public virtual void moveForward()
    {
        // The cap is checked before adding, so speed can pass maxSpeed by one step: 4.99 plus 5 ×
        // 0.02 gives 5.09.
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
        currentVelocity = 0;
        sheep.GetComponent<Animation>().CrossFade("idle");
    }
    public virtual void turnRight()
    {
        transform.Rotate(new Vector3(0, rotationSpeed * Time.deltaTime, 0));
        sheep.GetComponent<Animation>().CrossFade("walk");
    }
    public virtual void turnLeft()
    {
        transform.Rotate(new Vector3(0, -rotationSpeed * Time.deltaTime, 0));
        sheep.GetComponent<Animation>().CrossFade("walk");
    }
    public virtual void fire()
    {
        // Shooting stays disabled until enableShooting runs 2 to 6 seconds later, which blocks
        // both checkFire and shootTarget in the meantime; the string name must match that method.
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
    /// Returns the yaw difference in degrees. Differences over 180 are wrapped into [-180, 180].
    /// </summary>
    public virtual float calculateDirectionVector()
    {
        // Example of the wrap: own yaw 10 and target yaw 350 differ by -340, so DeltaAngle(350,
        // 10) returns 20 and Update turns left, from 10 through 0 toward 350.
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
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        // The ray starts at the body and runs forward with no length limit; it fires only when the
        // first hit is an object named GAME_CONTROL.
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
