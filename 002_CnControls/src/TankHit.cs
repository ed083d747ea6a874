using UnityEngine;

public class TankHit : MonoBehaviour {

	//This class manage the resistence of the tank;
	public GameObject explossion;
	public AudioClip selfExplossion;
	/// <summary>
	/// Hits needed to destroy: with 3, the third hit destroys the tank.
	/// </summary>
	public int resistence=1;
	private GameControl gControl;
	// Use this for initialization
	void Start () {
		gControl = FindObjectOfType<GameControl> ();
	}

	public void hit(){
		resistence--;
		if (resistence <= 0) {
			Instantiate (explossion, this.transform.position, Quaternion.identity);
			// Effects are placed from this transform before the object is destroyed.
			gControl.destroyTank();
			AudioSource.PlayClipAtPoint(selfExplossion,this.transform.position);
			Destroy (this.gameObject);
		}
	}

}
