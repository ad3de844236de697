/*
 * Handles a bullet fired by an AI car. When it touches a car whose shield is down, it pushes
 * nearby rigidbodies away and destroys itself. GunFireAI writes the shooter's id into s, and
 * Shockwave uses it to spare that car.
 */
using UnityEngine;

public class FireMissileDestroyAI : MonoBehaviour {

	public Rigidbody missilePrefab;
	public float force;
	private Rigidbody rigidBody;
	public string s;
	

	private void Shockwave(){
		// The search radius of 5 matches the explosion radius below. Projectiles are skipped by
		// their clone names so a blast does not scatter other shots.
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 5);
		foreach (Collider hit in hitColliders) {
			if(hit.GetComponent<Rigidbody> ()){
				if(hit.gameObject.name != "BulletPlayer(Clone)" && hit.gameObject.name != "BulletAI(Clone)" && hit.gameObject.name != "MissileAI(Clone)" && hit.gameObject.name != "MissilePlayer(Clone)" && hit.gameObject.name != "HommingMissileAI(Clone)" && hit.gameObject.name != "HommingMissilePlayer(Clone)"){
					rigidBody = hit.GetComponent<Rigidbody>();
					// Every non-projectile rigidbody in range needs a MyName component. The one
					// whose mySelf equals s, the shooter, gets no force.
					if(rigidBody != null && rigidBody.gameObject.GetComponent<MyName>().mySelf != s){
						rigidBody.AddExplosionForce (force, transform.position, 5f, 3.0f);
					}
				}
			}
		}
		Destroy (gameObject);
	}
	
	
	private void Start () {
		missilePrefab = transform.GetComponent <Rigidbody> ();
	}
	
	private void OnTriggerEnter (Collider other){
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "1" || other.gameObject.tag == "Others") {
			// The target must have a child named Shield. While that shield is active nothing
			// happens, and this script does not destroy the bullet.
			if(!other.transform.FindChild ("Shield").gameObject.active){
				// Start replaced missilePrefab with this object's own Rigidbody, so this compares
				// this projectile's own clone name.
				if(missilePrefab.gameObject.name == "MissilePlayer(Clone)"){
					other.transform.FindChild("Impact").GetComponent <AudioSource>().Play();
				}
				Shockwave ();
			}
		}
	}
}
