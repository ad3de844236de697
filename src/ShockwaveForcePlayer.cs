using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger on child 1 of the player's shockwave. It pushes unshielded "1" and "Others" cars other
/// than its owner s, and removes the whole wave after lifeTime.
/// </summary>
public class ShockwaveForcePlayer : MonoBehaviour {

	public string s;
	public float force = 30;
	public float radius = 10;
	public float lifeTime = 1;

	void Start () {
		StartCoroutine (DestroyWave ());
	}

	IEnumerator DestroyWave () {
		yield return new WaitForSeconds (lifeTime);
		Destroy (transform.parent.gameObject);
	}

	/// <summary>
	/// The car tags the wave reaches, as FireMissileDestroyPlayer splits them.
	/// </summary>
	protected virtual bool Reaches (string tag) {
		return tag == "1" || tag == "Others";
	}

	void OnTriggerEnter (Collider other) {
		if (Reaches (other.gameObject.tag)) {
			if (other.GetComponent <MyName> ().mySelf != s && !other.transform.FindChild ("Shield").gameObject.activeSelf) {
				other.GetComponent <Rigidbody> ().AddExplosionForce (force, transform.position, radius, 2f);
			}
		}
	}
}
