/*
 * Hands out the sprite renderer set in the inspector; MenuCollision reads it.
 */
using UnityEngine;

public class ChangeMode : MonoBehaviour {

	 public SpriteRenderer changePoster;

	public SpriteRenderer getRenderer(){
		return changePoster;
	}
}
