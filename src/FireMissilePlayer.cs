/*
 * Steers a player-fired homing missile toward the car tagged 1 and detonates it on contact. Start
 * launches it straight ahead with its mesh collider off and steering disabled. After two seconds
 * MissileDelay enables Update, which switches the collider on and steers every frame. If the
 * target's shield is down on impact, Shockwave pushes nearby rigidbodies and destroys the missile.
 * If the shield is up, the missile is destroyed with no blast.
 */
using UnityEngine;
using System.Collections;

public class FireMissilePlayer : MonoBehaviour {

	public string s;
	public Rigidbody missilePrefab;
	public Transform target;
	private GameObject go;
	public float missileVelocity = 10f;
	public float turn = 20f;
	public float radius = 10f;
	public float force = 5f;
	private Rigidbody rigidBody;

	private void Shockwave(){
		Vector3 explosionPos = transform.position;
		// This blast has no shooter filter: any non-projectile rigidbody within radius is pushed,
		// with an upwards modifier of 2.
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);
		foreach (Collider hit in hitColliders) {
			if(hit.GetComponent<Rigidbody> ()){
				if(hit.gameObject.name != "BulletPlayer(Clone)" && hit.gameObject.name != "BulletAI(Clone)" && hit.gameObject.name != "MissileAI(Clone)" && hit.gameObject.name != "MissilePlayer(Clone)" && hit.gameObject.name != "HommingMissileAI(Clone)" && hit.gameObject.name != "HommingMissilePlayer(Clone)"){
					rigidBody = hit.GetComponent<Rigidbody>();
					if(rigidBody != null){
						rigidBody.AddExplosionForce (force, explosionPos, radius, 2f);
					}
				}
			}
		}
		Destroy (gameObject);
	}
	
	private void Start (){
		// Disabling the component stops Update, but the MissileDelay coroutine keeps running and
		// re-enables it after 2 seconds.
		enabled = false;
		missilePrefab = transform.GetComponent <Rigidbody> ();
		missilePrefab.velocity = transform.forward * missileVelocity;
		// Child 0 must carry a MeshCollider. It stays off until the first Update frame.
		missilePrefab.transform.GetChild (0).gameObject.GetComponent <MeshCollider> ().enabled = false;
		StartCoroutine (MissileDelay ());
	}
	
	public void Update (){
		StopCoroutine (MissileDelay ());
		missilePrefab.transform.GetChild (0).gameObject.GetComponent <MeshCollider> ().enabled = true;
		float distance = Mathf.Infinity;
		// With no object tagged 1, only the Rigidbody component is destroyed and steering stops.
		if (GameObject.FindGameObjectWithTag ("1") == null) {
			Destroy(missilePrefab);
			enabled = false;
		} else {
			go = GameObject.FindGameObjectWithTag ("1").transform.FindChild ("MissileSpawn").gameObject;
			float diff = (go.transform.position - transform.position).sqrMagnitude;
			// distance starts at infinity every frame, so the single candidate always becomes the
			// target.
			if (diff < distance) {
				distance = diff;
				target = go.transform;
			}
			// Speed is reapplied along the current heading each frame, so turning changes
			// direction without losing speed.
			missilePrefab.velocity = transform.forward * missileVelocity;
			Quaternion rotation = Quaternion.LookRotation (target.position - transform.position);
			// RotateTowards caps the turn at turn degrees per frame. With the default of 20 at 60
			// frames per second, that is up to 1200 degrees a second.
			missilePrefab.MoveRotation (Quaternion.RotateTowards (transform.rotation, rotation, turn));
		}
	}
	
	private IEnumerator MissileDelay (){
		yield return new WaitForSeconds (2);
		enabled = true;
	}
	
	private void OnTriggerEnter (Collider other){
		if (other.gameObject.tag == "1") {
			if(other.transform.FindChild ("Shield").gameObject.active){
				Destroy (gameObject);
			}
			else{
				other.transform.FindChild("Impact").GetComponent <AudioSource>().Play();
				Shockwave ();
			}
		}
	}
}
