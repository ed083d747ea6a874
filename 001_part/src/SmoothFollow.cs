/*
 * After each Update, moves the camera toward a spot distance units behind the target along its yaw
 * and height units above it. Yaw and height are eased by the damping factors times deltaTime, and
 * the camera then turns to look at the target. It does nothing while target is unset.
 */
using System;
using UnityEngine;

[Serializable,
 AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    #region Variables
    public Transform target;
    public float distance;
    public float height;
    public float heightDamping;
    public float rotationDamping;
    #endregion

    #region Live Cycle
    public SmoothFollow() {
        this.distance = 10f;
        this.height = 5f;
        this.heightDamping = 2f;
        this.rotationDamping = 3f;
    }

    public virtual void LateUpdate() {
        if (!target) {
            return;
        }

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + this.height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        // Only yaw and height are eased, and the horizontal distance is reapplied exactly;
        // rotationDamping 3 at 60 fps closes 5% of the angle gap per frame.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, this.rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, this.heightDamping * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
        
        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * this.distance;
        
        Vector3 position = transform.position;
        position.y = currentHeight;
        transform.position = position;
        transform.LookAt(target);
    }
    #endregion
}
