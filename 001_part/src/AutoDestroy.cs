/*
 * Destroys its own game object as soon as the particle system fetched from it in Awake has stopped
 * playing.
 */
using System;
using UnityEngine;

[Serializable]
public class AutoDestroy : MonoBehaviour
{
    #region Variables
    public ParticleSystem tmpPtclObj;
    #endregion

    #region Live Cycle
    public virtual void Awake () {
		tmpPtclObj = (ParticleSystem) gameObject.GetComponent (typeof(ParticleSystem));
	}

    public virtual void Update () {
		if (tmpPtclObj.isStopped) {
			Destroy (gameObject);
		}
	}
    #endregion
}
