/*
 * Fires the player's special shockwave, parented to the spawn point so it follows the car, and
 * stamps self on its ShockwaveForcePlayer. It then clears the PlayerPrefs flag for slot s, 1 or 2;
 * other values clear nothing.
 */
using UnityEngine;

public class FireSpecial : MonoBehaviour {

	public GameObject shockwave;
	public GameObject shockwaveSpawn;
	public AudioSource shockwaveFire;
	public string self;

	public void FireSpecialWeapon (int s) {
		shockwaveFire.Play ();
		GameObject shock = Instantiate (shockwave, shockwaveSpawn.transform.position, Quaternion.identity);
		shock.transform.SetParent (shockwaveSpawn.transform);
		shock.transform.GetChild (1).gameObject.GetComponent <ShockwaveForcePlayer> ().s = self;
		if (PlayerPrefs.GetInt ("Weapon1isActive") == 1 && s == 1) {
			PlayerPrefs.SetInt("Weapon1isActive" , 0);
		}
		if (PlayerPrefs.GetInt ("Weapon2isActive") == 1 && s == 2) {
			PlayerPrefs.SetInt("Weapon2isActive" , 0);
		}
	}
}
