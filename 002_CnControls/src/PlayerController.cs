/*
 * Aims a turret and fires it by ray casting along its forward axis. Each frame, when the level
 * reports the gamepad type, the on-screen pad rotates the turret, and the aiming marker moves to
 * the forward ray's hit point. openFire is reached from the pad's Jump button or from the
 * Cardboard trigger. It plays the fire effect and sound, acts on the hit object's tag and reports
 * hits and misses to GameControl, then blocks firing until the animator calls shootOver.
 */
using UnityEngine;
using CnControls;

public class PlayerController : MonoBehaviour {
	public GameObject fireEffect;
	public GameObject hitEffect;
	public GameObject groundHitEffect;
	public GameObject spawnPoint;
	public GameObject bullet;
	public AudioClip cannonClip;
	private Animator anim;
	private LevelManager levelManager;
	public Canvas canvasRef;
	public GameObject diana;
	private GameControl gControl;
	/// <summary>
	/// Firing gate: openFire clears it and only shootOver sets it again, so each shooting animation
	/// allows one shot.
	/// </summary>
	private bool  shootEnabled = true;
	public float speedRotation = 50.0f;	//how fast the movement is

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		levelManager = FindObjectOfType<LevelManager> ();
		gControl = FindObjectOfType<GameControl> ();
		// Cardboard fires on its trigger; the gamepad type polls the on-screen pad each frame.
		if (levelManager.getTypeGame () == LevelManager.TYPE_CARDBOARD) {
			initializateCardboard ();
		}
	}

	void Update () {
		if (levelManager.getTypeGame () == LevelManager.TYPE_GAMEPAD) {
			padControlUpdate();
		}
		drawDiana ();
	}

	void drawDiana(){
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		RaycastHit hit;
		// When the ray hits no collider the marker is hidden, so it only shows on real surfaces.
		if (Physics.Raycast (transform.position, fwd, out hit)) {
			diana.GetComponent<Renderer>().enabled = true;
			diana.transform.position = hit.point; 
		} else {
			diana.GetComponent<Renderer>().enabled = false;
		}
		
	}

	/***
	 * PAD CONTROL
	 * */
	void padControlUpdate(){
		if (CnInputManager.GetButtonDown ("Jump")) {
			openFire ();
		}
		// Pitch turns in local space and yaw in world space, so turning left or right stays around
		// the world's up axis whatever the current pitch.
		transform.Rotate(Vector3.left * CnInputManager.GetAxis("Vertical") * speedRotation * Time.deltaTime);
		transform.Rotate(Vector3.up * CnInputManager.GetAxis("Horizontal") * speedRotation * Time.deltaTime,Space.World);
	}

	public void openFire(){
		//Instantiate the fire effect
		if (shootEnabled) {
			Instantiate (fireEffect, spawnPoint.transform.position, spawnPoint.transform.rotation);
			AudioSource.PlayClipAtPoint(cannonClip,spawnPoint.transform.position,0.5f);
			//hit Effect
			Vector3 fwd = transform.TransformDirection(Vector3.forward);
			RaycastHit hit;
			if (Physics.Raycast (transform.position, fwd, out hit)) {
				if(hit.transform.tag == "Terrain"){
					Instantiate (groundHitEffect,hit.point,Quaternion.identity);
					gControl.shootCounting(false);
				}else if(hit.transform.tag == "Enemy"){
					hit.transform.gameObject.GetComponent<TankHit>().hit();
					gControl.shootCounting(true);
				}else if(hit.transform.tag == "ADS"){
					AdsManager adManager = FindObjectOfType<AdsManager>();
					if(adManager){
						adManager.showAds();
					}
					Destroy(hit.transform.gameObject); //Hit the advertisement
				}else if(hit.transform.tag == "RESTART"){
					AdsManager adManager = FindObjectOfType<AdsManager>();
					adManager.decideGift();
					gControl.adsPanelViewer(1);
				}else if(hit.transform.tag == "CONTINUE"){
					AdsManager adManager = FindObjectOfType<AdsManager>();
					adManager.decideGift();
					gControl.adsPanelViewer(0);
				}else if(hit.transform.tag == "SKIP_ADS"){
					gControl.performFinalAction();
				}else if( hit.transform.tag == "Untagged"){
					gControl.shootCounting(false);
				}
				Instantiate (hitEffect,hit.point,Quaternion.identity);
			}else{
				gControl.shootCounting(false);
			}
			shootEnabled = false;
			anim.SetBool ("shooting",true);
		}
	}
	
	/// <summary>
	/// Method for statistics about the shoots.
	/// </summary>
	private void statisticShoot(){
	}


	/// <summary>
	/// Method called from the animator
	/// </summary>
	void shootOver(){
		// Reopens the firing gate and clears the flag so the animation can leave its shooting
		// state.
		shootEnabled = true;
		anim.SetBool ("shooting",false);
	}

	/* CROSS PLATFORM FOR CARDBOARD!!!!*/
	private void initializateCardboard(){
		// Called once from Start, so each trigger press calls openFire, which is still gated by
		// shootEnabled.
		Cardboard.SDK.OnTrigger += openFire;

	}

}
