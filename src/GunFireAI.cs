/*
 * Fires an AI car's twin guns whenever a 20-unit ray along pivot's forward hits a car tagged
 * Player, Others or 1. The script stays disabled for the first ten seconds after Start. Each
 * volley spends one of 30 rounds. At zero, Reload adds one round every 0.2 seconds until ammo is
 * back at 30, about six seconds, and then the guns reopen. Bullets get self as their shooter id.
 */
using UnityEngine;
using System.Collections;

public class GunFireAI : MonoBehaviour {

	public Transform pivot;
	public GameObject bulletPrefab;
	public GameObject muzzles;
	public Transform leftSpawn;
	public Transform rightSpawn;
	private bool canFire = true;
	private float ammo = 30F;
	public AudioSource fireAudio;
	public string self;
	private bool isReloading;
	public Transform mainParent;

	void Start () {
		// Disabling stops only Update. The WaitforActivation coroutine still runs and enables the
		// script after 10 seconds.
		enabled = false;
		StartCoroutine (WaitforActivation ());
	}

	IEnumerator WaitforActivation () {
		yield return new WaitForSeconds (10);
		enabled = true;
		StopCoroutine (WaitforActivation ());
	}

	void Update () {
		RaycastHit hit;
		if (Physics.Raycast (pivot.position, pivot.forward, out hit, 20f)) {
			if (hit.collider.tag == "Player" || hit.collider.tag == "Others" || hit.collider.tag == "1") {
				// Fire is called every frame the ray hits, but Wait's 0.1-second cooldown allows
				// at most one volley per 0.1 seconds.
				Fire ();
			}
		}
	}
	
	public void Fire (){
		// StartCoroutine(Wait()) sets canFire false before yielding, so this loop ends after one
		// volley.
		while (canFire && !isReloading) {
			fireAudio.Play ();
			muzzles.SetActive (true);
			GameObject bullet = Instantiate (bulletPrefab, leftSpawn.position, leftSpawn.rotation);
			bullet.GetComponent <Rigidbody> ().velocity = bullet.transform.forward * 250f;
			
			bullet.gameObject.GetComponent <FireMissileDestroyAI> ().s = self;
			
			GameObject bullet1 = Instantiate (bulletPrefab, rightSpawn.position, rightSpawn.rotation);
			bullet1.GetComponent <Rigidbody> ().velocity = bullet1.transform.forward * 250f;
			
			bullet1.gameObject.GetComponent <FireMissileDestroyAI> ().s = self;

			bullet.transform.SetParent (mainParent.transform);
			bullet1.transform.SetParent (mainParent.transform);
			ammo--;
			if (ammo <= 0) {
				ammo = 0;
				if (ammo == 0) {
					isReloading = true;
					canFire = false;
					StartCoroutine (Reload ());
				}
			}
			StartCoroutine (Wait());
		}
	}

	public void Counter () {
		if (ammo >= 0) {
			StartCoroutine (ReloadReset ());
		}
	}
	
	IEnumerator ReloadReset (){
		// Counts up to exactly 30, one round every 0.5 seconds.
		while (ammo != 30) {
			ammo ++;
			yield return new WaitForSeconds (0.5f);
		}
	}
	
	IEnumerator Wait (){
		canFire = false;
		yield return new WaitForSeconds (0.1f);
		muzzles.SetActive (false);
		canFire = true;
	}
	
	IEnumerator Reload (){
		while (ammo != 30) {
			ammo ++;
			yield return new WaitForSeconds (0.2f);
		}
		muzzles.SetActive (false);
		isReloading = false;
		canFire = true;
		StopCoroutine (Reload ());
	}
}
