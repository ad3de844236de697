/*
 * A missile that flies straight, then homes on the "MissileSpawn" child of the object tagged "1".
 * Start turns Update off and starts MissileDelay, which turns it back on after three seconds.
 * Update then enables the child collider and steers the missile toward the target. On touching the
 * tagged object, an active shield removes the missile; otherwise an impact sound plays and
 * Shockwave pushes nearby rigidbodies before the missile is destroyed.
 */
using UnityEngine;
using System.Collections;

public class FireMissileAI : MonoBehaviour {

	private Rigidbody rigidBody;
	private GameObject go;
	public string s;
	public Rigidbody missilePrefab;
	public Transform target;
	public float missileVelocity = 10;
	public float turn = 20;
	public float radius = 10;
	public float force = 5;


	void Shockwave()
	{
		Vector3 explosion_pos = transform.position;
		Collider[] colliders = Physics.OverlapSphere (transform.position, radius);
		foreach (Collider hit in colliders) {
			// Skips bullets and missiles by clone name, so only other bodies get pushed.
			if (hit.GetComponent<Rigidbody> () && hit.gameObject.name != "BulletPlayer(Clone)" && hit.gameObject.name != "BulletAI(Clone)" && hit.gameObject.name != "MissileAI(Clone)" && hit.gameObject.name != "MissilePlayer(Clone)" && hit.gameObject.name != "HommingMissileAI(Clone)" && hit.gameObject.name != "HommingMissilePlayer(Clone)") {
				rigidBody = hit.GetComponent<Rigidbody> ();
				if (rigidBody != null) {
					// An upward modifier of 2 adds lift to the push.
					rigidBody.AddExplosionForce (force, explosion_pos, radius, 2f);
				}
			} 
		} 
		Destroy (gameObject);
	}

	// Use this for initialization
	void Start () {
		enabled = false;
		missilePrefab = transform.GetComponent<Rigidbody> ();
		missilePrefab.velocity = transform.forward * missileVelocity;
		// Child collider stays off during the delay; Update turns it on again.
		missilePrefab.transform.GetChild (0).gameObject.GetComponent<MeshCollider>().enabled = false;
		StartCoroutine (MissileDelay ());
	}
	
	// Update is called once per frame
	void Update () {
		StopCoroutine (MissileDelay ());
		missilePrefab.transform.GetChild (0).gameObject.GetComponent<MeshCollider>().enabled = true;
		var distance = Mathf.Infinity;
		if (GameObject.FindGameObjectWithTag ("1")) {

			go = GameObject.FindGameObjectWithTag ("1").transform.FindChild("MissileSpawn").gameObject;
			// Comparing against infinity means the found object is always taken as target.
			var diff = (go.transform.position - transform.position).sqrMagnitude;
			if (diff < distance) {
				distance = diff;
				target = go.transform;
			}
	    	
			missilePrefab.velocity = transform.forward * missileVelocity;
	  	 	
			//Puts the missiles in the direction of the ship
			Quaternion direction = Quaternion.LookRotation(target.position - transform.position);
			// Turn caps rotation per physics step, e.g. 20 degrees.
			missilePrefab.MoveRotation (Quaternion.RotateTowards (transform.rotation, direction, turn));
	    	
		} else {
			
			// Removes the Rigidbody component when no tagged object exists, then stops Update.
			Destroy (missilePrefab);
	    	
			enabled = false;
		}
    
	}

	IEnumerator MissileDelay()
	{
		yield return new WaitForSeconds (3);
		enabled = true;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "1") {
			// An active shield absorbs the hit with no shockwave.
			if (other.transform.FindChild ("Shield").gameObject.active == true) {
				Destroy (gameObject);
			} else {
				other.transform.FindChild ("Impact").GetComponent<AudioSource> ().Play ();
				Shockwave ();
			}
		}
	}
}
