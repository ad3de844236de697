using UnityEngine;

/// <summary>
/// Player's homing missile launcher on MissileSpawn. The missile steers itself.
/// </summary>
public class MissileLauncherPlayer : MonoBehaviour {

	public GameObject missile;
	public string self;

	/// <summary>
	/// s picks which slot flag to clear, 1 or 2, as in FireSpecial.FireSpecialWeapon.
	/// </summary>
	public void FireMissile (int s) {
		GameObject shot = Instantiate (missile, transform.position, transform.rotation);
		shot.GetComponent <FireMissilePlayer> ().s = self;
		if (PlayerPrefs.GetInt ("Weapon1isActive") == 1 && s == 1) {
			PlayerPrefs.SetInt("Weapon1isActive" , 0);
		}
		if (PlayerPrefs.GetInt ("Weapon2isActive") == 1 && s == 2) {
			PlayerPrefs.SetInt("Weapon2isActive" , 0);
		}
	}
}
