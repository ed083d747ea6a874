/*
 * Draws the first demo's on-screen controls: two 200-pixel buttons side by side at the bottom
 * centre, one loading the Demo2 scene and one reloading Demo1, with a key help label above them.
 */
using System;
using UnityEngine;

[Serializable]
public class Demo1Ctl : MonoBehaviour
{
    #region Live Cycle
    public virtual void Start() {
     
    }

    public virtual void Update() {
  
    }

    public virtual void OnGUI() {
        // Go to Demo2 Button
        if (GUI.Button(
                new Rect(
                    Screen.width / 2 - 200, 
                    Screen.height - 60, 
                    200, 
                    50), 
                "Go to Demo2"))
        {
            // Application.LoadLevel loads a scene by name, so these names must match scenes added
            // to the build settings.
            Application.LoadLevel("Demo2");
        }

        // Reload Demo1 Button
        if (GUI.Button(
                new Rect(
                    Screen.width / 2 + 0, 
                    Screen.height - 60, 
                    200, 
                    50), 
                "Reload This Demo"))
        {
            Application.LoadLevel("Demo1");
        }
      
      
        // Key Description String
        GUI.Label(
            new Rect(
                Screen.width / 2 - 200, 
                Screen.height - 95, 
                420, 
                50), 
            "Arraow : Tank Move, A,D Turret Move, W,S : Gun Move, Space : Fire");
    }
    #endregion
}
