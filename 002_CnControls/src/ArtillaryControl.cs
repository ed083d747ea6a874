/*
 * Simulates random artillery strikes inside a rectangle centred on this object. On a repeating
 * random timer it moves itself to a random point 100 units above the area and casts a ray straight
 * down. Where the ray hits, it spawns fire, smoke and a sound.
 */
using UnityEngine;

public class ArtillaryControl : MonoBehaviour {
    //Artillary Effect
    public GameObject artillaryFX_fire;
    public GameObject artillaryFX_smoke;
    //Artillary Sound
    public AudioClip artillaryAUDIO1;
    public AudioClip artillaryAUDIO2;
	//Artillary Variables
	public float xSize;
	public float zSize;
	public float freqMin;
	public float freqMax;
	//original
	private Vector3 originalPosition;

	void Start () {
		// The object is raised 100 units so the downward ray starts above the ground;
		// originalPosition stays the centre for every strike.
		originalPosition=transform.position+new Vector3(0,100,0);
		transform.position=originalPosition;
        // Both bounds at zero count as unset and fall back to a 15 to 30 second interval.
        if (freqMin == 0f&&freqMax==0f){
            freqMin=15f;
            freqMax=30f;
        }
		float delay=Random.Range(freqMin,freqMax);
		Invoke("artillaryFire",delay);
	}
	
	void artillaryFire(){
		float randX=Random.Range(-xSize,xSize);
		float randZ=Random.Range(-zSize,zSize);
		transform.position=originalPosition+new Vector3(randX,0,randZ);
		RaycastHit hit;
		// A miss spawns nothing, but the next strike is still scheduled below.
		if (Physics.Raycast (transform.position, new Vector3 (0, -1, 0), out hit)) {
				impactArtillary(hit.point);
		}
		float delay=Random.Range(freqMin,freqMax);
		// Each strike schedules the next one, which forms the repeating timer.
		Invoke("artillaryFire",delay);
	}

    void impactArtillary(Vector3 position){
        //effect
        Instantiate(artillaryFX_fire,position,Quaternion.identity);
        Instantiate(artillaryFX_smoke,position,Quaternion.identity);
        //audio
        float sound=Random.Range(0,3);
        if (sound<=0.5){
            AudioSource.PlayClipAtPoint(artillaryAUDIO1,position);
        }else{
             AudioSource.PlayClipAtPoint(artillaryAUDIO2,position);
        }
    }

    void OnDrawGizmos(){
        //Drawing Spawneable Area
        Gizmos.DrawCube(transform.position,new Vector3(xSize*2,0,zSize*2));
    }	
}
