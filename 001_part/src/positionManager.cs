/*
 * Marks one path point: Inspector flags tell arriving enemies whether to stop or shoot, and the
 * trigger callbacks track whether an Enemy-tagged collider is inside.
 */
using UnityEngine;

[System.Serializable]
public class positionManager : MonoBehaviour
{

    public bool tankStop;
    public bool sectionStopShoot;
    public bool occupied;

    public virtual void Start()
    {
        occupied = false;
    }


    public virtual bool requestStop()
    {
        return tankStop;
    }

    public virtual bool isSectionStopShoot()
    {
        return sectionStopShoot;
    }

    public virtual bool isOccupied()
    {
        return occupied;
    }

    public virtual void OnTriggerStay(Collider other)
    {
        // There is one shared flag, so if one of two enemies leaves, occupied turns false until
        // the other's next OnTriggerStay sets it again.
        if (other.gameObject.tag.Equals("Enemy") == true)
            occupied = true;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag.Equals("Enemy") == true)
            occupied = false;
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawCube(transform.position, new Vector3(0.5f, 0.5f, 0.5f));
    }
}
