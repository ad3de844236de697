/*
 * Lets an AI car fire its special shockwave when a car lies within 10 units along any of four
 * world axes from pivot. Some other code must set isActive to true, and firing sets it back to
 * false, so each activation gives one shot.
 */
using UnityEngine;

public class FireSpecialAI : MonoBehaviour {
	
	public Transform pivot;
	public GameObject shockwave;
	public GameObject shockwaveSpawn;
	public AudioSource shockwaveFire;
	public bool isActive = false;
	private Vector3 forwardD;
	public string self;

	private void Update(){
		RaycastHit hit;
		// The rays use world axes, not directions relative to pivot, so the car's heading does not
		// change where they look.
		if (Physics.Raycast (pivot.position, Vector3.left, out hit, 10f)) {
			if (hit.collider.tag == "Player" || hit.collider.tag == "Others" || hit.collider.tag == "1") {
				// FireSpecialWeapon clears isActive, so a later ray in the same frame cannot fire
				// a second time.
				if(isActive){
					FireSpecialWeapon ();
				}
			}
		}
		if (Physics.Raycast (pivot.position, Vector3.forward, out hit, 10f)) {
			if (hit.collider.tag == "Player" || hit.collider.tag == "Others" || hit.collider.tag == "1") {
				if(isActive){
					FireSpecialWeapon ();
				}
			}
		}
		
		if (Physics.Raycast (pivot.position, Vector3.back, out hit, 10f)) {
			if (hit.collider.tag == "Player" || hit.collider.tag == "Others" || hit.collider.tag == "1") {
				if(isActive){
					FireSpecialWeapon ();
				}
			}
		}
		
		if (Physics.Raycast (pivot.position, Vector3.right, out hit, 10f)) {
			if (hit.collider.tag == "Player" || hit.collider.tag == "Others" || hit.collider.tag == "1") {
				if(isActive){
					FireSpecialWeapon ();
				}
			}
		}
	}
	
	public void FireSpecialWeapon () {
		shockwaveFire.Play ();
		GameObject shock = Instantiate (shockwave, shockwaveSpawn.transform.position, Quaternion.identity);
		shock.transform.SetParent (shockwaveSpawn.transform);
		// The shockwave's second child must carry ShockwaveForceAI, which receives self as its s.
		shock.transform.GetChild (1).gameObject.GetComponent <ShockwaveForceAI> ().s = self;
		isActive = false;
	}
}
