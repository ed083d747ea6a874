using UnityEngine;

public class PosterWall : MonoBehaviour {
	public GameObject[] posters; //The locked and unlocked posters
	public Sprite[] posterSprites;  
	public Sprite[] lockedPosters;

	/**
	 *returns the poster at the given index
	 * */
	public GameObject getPoster(int index){
		return posters [index];
	}

	/**
	 * returns the amount of posters
	 * */
	public int getAmountOfPosters(){
		return posters.Length;
	}

	// Use this for initialization
	void Start () {
		updatePosterWall ();
	}
	
	/**
	 * Update each poster giving its bloqued or not
	 * */
	public void updatePosterWall(){
		// Poster 0 has no locked picture, so locked sprites are offset by one: poster i uses
		// lockedPosters[i-1].
		if (lockedPosters.Length != posters.Length-1) {
			Debug.LogError(this.name+" the amount of locked posters isnt posters amount-1");
		}
		for (int i=0; i<posters.Length; i++) {
			if(!StatiscicsManager.getLevelLock(i)){
				// This relies on poster 0 always being unlocked.
				posters[i].GetComponent<SpriteRenderer>().sprite = lockedPosters[i-1];
			}else{
				posters[i].GetComponent<SpriteRenderer>().sprite = posterSprites[i];
			}
		}

	}

}
