/*
 * Runs the player's twin guns. Fire1 starts a loop that fires one bullet from each spawn every 0.1
 * seconds while gunFire is true, counting ammo down with the slider. At zero ammo, Reload refills
 * both before firing resumes. Each bullet's FireMissileDestroyPlayer receives self as the shooter
 * id, and the bullet is parented under mainParent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GunFire : MonoBehaviour {
	public bool gunFire = true;
	public GameObject bulletPrefab;
	public GameObject muzzles;
	public Transform leftSpawn;
	public Transform rightSpawn;
	private bool canFire = true;
	public Slider infiniteCounter;
	private float ammo = 30F;
	private float maxVal;
	public AudioSource fireAudio;
	public string self;
	private bool isReloading;
	public Transform mainParent;

	void Start () {
		maxVal = infiniteCounter.maxValue;
	}

	public void Fire1 () {
		StartCoroutine (Fire ());
	}
	
	IEnumerator Fire (){
		if (gunFire) {
			// StartCoroutine(Wait()) below sets canFire false before its first yield, so this loop
			// fires one volley per call. Fire1 then repeats it after 0.1 seconds.
			while (canFire && !isReloading) {
				fireAudio.Play ();
				muzzles.SetActive (true);
				GameObject bullet = Instantiate (bulletPrefab, leftSpawn.position, leftSpawn.rotation);
				bullet.GetComponent <Rigidbody> ().velocity = bullet.transform.forward * 250f;
				
				bullet.gameObject.GetComponent <FireMissileDestroyPlayer> ().s = self;
				
				GameObject bullet1 = Instantiate (bulletPrefab, rightSpawn.position, rightSpawn.rotation);
				bullet1.GetComponent <Rigidbody> ().velocity = bullet1.transform.forward * 250f;
				
				bullet1.gameObject.GetComponent <FireMissileDestroyPlayer> ().s = self;
				
				bullet.transform.SetParent (mainParent.transform);
				bullet1.transform.SetParent (mainParent.transform);
				
				ammo--;
				// ammo and the slider drop together. Starting from 30, thirty volleys, about three
				// seconds, empty them.
				infiniteCounter.value--;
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

			yield return new WaitForSeconds (0.1f);
			Fire1 ();
		}
	}

	public void Counter () {
		if (ammo >= 0) {
			StartCoroutine (ReloadReset ());
		}
	}

	/// <summary>
	/// Adds one round every 0.5 seconds until the slider is full, without stopping fire.
	/// </summary>
	IEnumerator ReloadReset (){
		while (infiniteCounter.value != maxVal) {
			infiniteCounter.value ++;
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
	
	/// <summary>
	/// Adds one round every 0.2 seconds until the slider reaches its maximum, then reopens fire. If
	/// that maximum is 30, refilling from empty takes about six seconds.
	/// </summary>
	IEnumerator Reload (){
		while (infiniteCounter.value != maxVal) {
			infiniteCounter.value ++;
			ammo ++;
			yield return new WaitForSeconds (0.2f);
		}
		muzzles.SetActive (false);
		isReloading = false;
		canFire = true;
		StopCoroutine (Reload ());
	}
}
