/*
 * Plays one randomly chosen menu clip at 0.4 volume; the integer Random.Range excludes its upper
 * bound, so the index stays below Length.
 */
using UnityEngine;

public class MenuMusicManager : MonoBehaviour {
    public AudioClip[] menuMusic;

	// Use this for initialization
	void Start () {
        int randomMusic=Random.Range(0,menuMusic.Length);
        GetComponent<AudioSource>().clip=menuMusic[randomMusic];
        GetComponent<AudioSource>().volume = 0.4f;
        GetComponent<AudioSource>().Play();


	}
}
