// Stand-in for the Cardboard VR SDK's trigger (a device SDK): a component in the scene whose
// trigger the host pulls.
using System;
using UnityEngine;

public class Cardboard : MonoBehaviour
{
    public event Action OnTrigger;

    public static Cardboard SDK
    {
        get
        {
            Cardboard sdk = FindObjectOfType<Cardboard>();
            return sdk ? sdk : new GameObject("Cardboard").AddComponent<Cardboard>();
        }
    }

    public void PullTrigger()
    {
        if (OnTrigger != null) OnTrigger();
    }
}
