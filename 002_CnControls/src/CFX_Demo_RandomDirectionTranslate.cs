/*
 * Moves the object each frame along a direction fixed at start, optionally adding gravity as an
 * extra translation.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public bool gravity;

    private Vector3 dir;

    public float speed = 30;

    public Vector3 baseDir = Vector3.zero;

    public Vector3 axis = Vector3.forward;

    void Start()
    {
        // The random vector is masked per component by axis, then offset by baseDir; with the
        // default forward axis only its z part remains.
        dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f)).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }

    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);

        if (gravity)
        {
            transform.Translate(Physics.gravity * Time.deltaTime);
        }
    }
}
