/*
 * Gives bullets from GunFire the same blast-on-hit behaviour as the AI variant, with GunFire
 * writing the shooter's id into s. It reacts only to cars tagged 1 or Others, so touching the car
 * tagged Player does nothing.
 */
using UnityEngine;

public class FireMissileDestroyPlayer : MonoBehaviour {

	public Rigidbody missilePrefab;
	public float force;
	private Rigidbody rigidBody;
	public string s;
	
	private void Shockwave(){
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 5);
		foreach (Collider hit in hitColliders) {
			if(hit.GetComponent<Rigidbody> ()){
				if(hit.gameObject.name != "BulletPlayer(Clone)" && hit.gameObject.name != "BulletAI(Clone)" && hit.gameObject.name != "MissileAI(Clone)" && hit.gameObject.name != "MissilePlayer(Clone)" && hit.gameObject.name != "HommingMissileAI(Clone)" && hit.gameObject.name != "HommingMissilePlayer(Clone)"){
					rigidBody = hit.GetComponent<Rigidbody>();
					// Pushes each qualifying rigidbody within 5 units unless its MyName.mySelf
					// matches s. The 3.0 upwards modifier adds lift, and the projectile is
					// destroyed even if nothing was pushed.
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
		if (other.gameObject.tag == "1" || other.gameObject.tag == "Others") {
			// An active Shield child cancels the blast and leaves the bullet alive.
			if(!other.transform.FindChild ("Shield").gameObject.active){
				if(missilePrefab.gameObject.name == "MissilePlayer(Clone)"){
					other.transform.FindChild("Impact").GetComponent <AudioSource>().Play();
				}
				Shockwave ();
			}
		}
	}
}
