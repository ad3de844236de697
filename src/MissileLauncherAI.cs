using UnityEngine;

/// <summary>
/// AI homing missile launcher on MissileSpawn. It launches one missile each time a pickup sets
/// isActive.
/// </summary>
public class MissileLauncherAI : MonoBehaviour {

	public bool isActive;
	public GameObject missile;
	public string self;

	void Update () {
		if (isActive) {
			GameObject shot = Instantiate (missile, transform.position, transform.rotation);
			shot.GetComponent <FireMissileAI> ().s = self;
			isActive = false;
		}
	}
}
