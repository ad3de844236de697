using UnityEngine;

/// <summary>
/// Player's straight missile, fired from spawn by the Missile1 and Missile2 buttons.
/// </summary>
public class MissilePlayer : MonoBehaviour {

	public GameObject missile;
	public Transform spawn;
	public float speed = 100;
	public string self;

	/// <summary>
	/// s picks which slot flag to clear, 1 or 2, as in FireSpecial.FireSpecialWeapon.
	/// </summary>
	public void Fire (int s) {
		GameObject shot = Instantiate (missile, spawn.position, spawn.rotation);
		shot.GetComponent <Rigidbody> ().velocity = shot.transform.forward * speed;
		shot.GetComponent <FireMissileDestroyPlayer> ().s = self;
		if (PlayerPrefs.GetInt ("Weapon1isActive") == 1 && s == 1) {
			PlayerPrefs.SetInt("Weapon1isActive" , 0);
		}
		if (PlayerPrefs.GetInt ("Weapon2isActive") == 1 && s == 2) {
			PlayerPrefs.SetInt("Weapon2isActive" , 0);
		}
	}
}
