using UnityEngine;
using System.Collections;

public class ShieldDeactive : MonoBehaviour {

	public float time = 5;

	/// <summary>
	/// Switches the shield off time seconds from now.
	/// </summary>
	public void Deactivate () {
		StartCoroutine (SwitchOff ());
	}

	IEnumerator SwitchOff () {
		yield return new WaitForSeconds (time);
		gameObject.SetActive (false);
	}
}
