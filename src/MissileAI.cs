using UnityEngine;

/// <summary>
/// AI straight missile. Once a pickup sets isActive, it fires a single missile when a 20-unit ray
/// along pivot.forward hits a car.
/// </summary>
public class MissileAI : MonoBehaviour {

	public bool isActive;
	public Transform pivot;
	public GameObject missile;
	public float speed = 100;
	public string self;

	void Update () {
		if (isActive) {
			RaycastHit hit;
			if (Physics.Raycast (pivot.position, pivot.forward, out hit, 20f)) {
				if (hit.collider.tag == "Player" || hit.collider.tag == "Others" || hit.collider.tag == "1") {
					GameObject shot = Instantiate (missile, pivot.position, pivot.rotation);
					shot.GetComponent <Rigidbody> ().velocity = shot.transform.forward * speed;
					shot.GetComponent <FireMissileDestroyAI> ().s = self;
					isActive = false;
				}
			}
		}
	}
}
