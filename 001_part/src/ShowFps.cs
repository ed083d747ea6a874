/*
 * Counts frames and, once more than updateInterval seconds of real time have passed, writes the
 * average frame time in milliseconds and the frame rate to a GUIText. That GUIText is created on
 * first use, and then a new interval starts. The hidden display object is destroyed when the
 * component is disabled.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class ShowFps : MonoBehaviour
{
    #region Variables
    private GUIText gui;
    private float updateInterval;
    private double lastInterval;
    private int frames;
    #endregion

    #region Live Cycle
    public ShowFps() {
        this.updateInterval = 1f;
    }

    public virtual void Start() {
        this.lastInterval = Time.realtimeSinceStartup;
        this.frames = 0;
    }

    public virtual void OnDisable() {
        if (gui) {
            UnityEngine.Object.DestroyImmediate(gui.gameObject);
        }
    }

    public virtual void Update() {
        this.frames++;
        float realtimeSinceStartup = Time.realtimeSinceStartup;
        if (realtimeSinceStartup <= this.lastInterval + this.updateInterval) {
            return;
        }

        GameObject displayObject;
        if (!gui) {
            displayObject = new GameObject("FPS Display", new Type[]{ typeof(GUIText) });
            // These flags keep the display object out of the hierarchy and out of saved scenes.
            displayObject.hideFlags = HideFlags.DontSave | HideFlags.HideAndDontSave | HideFlags.NotEditable;
            displayObject.transform.position = new Vector3(0f, 0f, 0f);
            this.gui = displayObject.GetComponent<GUIText>();
            this.gui.pixelOffset = new Vector2(5f, 55f);
        }

        // For example, 120 frames over 2 seconds gives 60 FPS and 16.7 ms; the Max guard keeps ms
        // finite when fps is 0.
        float fps = (float)(this.frames / (realtimeSinceStartup - this.lastInterval));
        float ms = 1000f / Mathf.Max(fps, 1E-05f);
        this.gui.text = ms.ToString("f1") + "ms " + fps.ToString("f2") + "FPS";
        this.frames = 0;
        this.lastInterval = realtimeSinceStartup;
    }
    #endregion
}
