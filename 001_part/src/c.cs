/*
 * Shows a row of immediate-mode GUI buttons, and each button plays the same animation clip on two
 * sheep objects at once, for previewing their clips. Both fields must be assigned, since every
 * button dereferences them.
 */
using UnityEngine;

[System.Serializable]
public class c : MonoBehaviour
{
    public GameObject sheep;
    public GameObject sheep2;

    public virtual void OnGUI()
    {

        // Begin and End must stay paired within the same OnGUI call, or the layout fails.
        GUILayout.BeginHorizontal("box");
        if (GUILayout.Button("Idle/Eating"))
        {
            // Time.timeScale is global, so these buttons also change the speed of everything else
            // in the scene: 1 for idle and looking, 1.5 for jump, walk and run.
            Time.timeScale = 1;
            sheep.GetComponent<Animation>().CrossFade("idle");
            sheep2.GetComponent<Animation>().CrossFade("idle");
        }
        if (GUILayout.Button("Look Right"))
        {
            Time.timeScale = 1;
            sheep.GetComponent<Animation>().CrossFade("lookRight");
            sheep2.GetComponent<Animation>().CrossFade("lookRight");

        }
        if (GUILayout.Button("Look Left"))
        {
            Time.timeScale = 1;
            sheep.GetComponent<Animation>().CrossFade("lookLeft");
            sheep2.GetComponent<Animation>().CrossFade("lookLeft");

        }
        if (GUILayout.Button("Jump"))
        {
            Time.timeScale = 1.5f;
            sheep.GetComponent<Animation>().CrossFade("jump");
            sheep2.GetComponent<Animation>().CrossFade("jump");

        }
        if (GUILayout.Button("Walk"))
        {
            Time.timeScale = 1.5f;
            sheep.GetComponent<Animation>().CrossFade("walk");
            sheep2.GetComponent<Animation>().CrossFade("walk");

        }
        if (GUILayout.Button("Run"))
        {
            Time.timeScale = 1.5f;
            sheep.GetComponent<Animation>().CrossFade("run");
            sheep2.GetComponent<Animation>().CrossFade("run");

        }
        GUILayout.EndHorizontal();
    }
}
