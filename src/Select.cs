using UnityEngine;
using System.Collections;

/// <summary>
/// Garage Accept and Agree buttons. Both act on the CarSelection on LoadLevel's pivot.
/// </summary>
public class Select : MonoBehaviour {

	public static GameObject agree;
	public static GameObject accept;
	public static GameObject toast;
	public static GameObject gameController;

	/// <summary>
	/// Buys the shown car if MyMoney covers currentPriceTag. Otherwise shows toast for 2 seconds
	/// and charges nothing.
	/// </summary>
	public void Accept () {
		if (PlayerPrefs.GetInt ("MyMoney") >= CarSelection.currentPriceTag) {
			CurrentSelection ().Purchasecar ();
			agree.SetActive (true);
			accept.SetActive (false);
		} else {
			toast.SetActive (true);
			// Runs on the controller, which stays active, because SetCar can hide this button
			// before the 2 seconds are up and that would stop a coroutine running here.
			gameController.GetComponent <LoadLevel> ().StartCoroutine (HideToast ());
		}
	}

	public void Agree () {
		CurrentSelection ().SetIndex ();
		gameController.GetComponent <LoadLevel> ().Level ();
	}

	/// <summary>
	/// LoadLevel.Car replaces the CarSelection on pivot at every garage visit, so it is the current one.
	/// </summary>
	CarSelection CurrentSelection () {
		return gameController.GetComponent <LoadLevel> ().pivot.GetComponent <CarSelection> ();
	}

	IEnumerator HideToast () {
		yield return new WaitForSeconds (2f);
		toast.SetActive (false);
	}
}
