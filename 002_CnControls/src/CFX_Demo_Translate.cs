/*
 * Gives the object a random starting orientation, masked per axis by rotation, then moves it along
 * its own local axis at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public bool gravity;

    private Vector3 dir;

    public float speed = 30;

    public Vector3 rotation = Vector3.forward;

    public Vector3 axis = Vector3.forward;

    void Start()
    {
        dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f));
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    void Update()
    {
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
