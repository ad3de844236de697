/*
 * Drives the main menu. Awake hands the toast and agreement objects to Select, resets sound to on,
 * and shows only the menu panel. Menu, Level and Car each show one of the three panels and play
 * the button sound. Car also points the rotating camera at pivot and gives it a fresh
 * CarSelection. SelectLevel loads the named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadLevel : MonoBehaviour {

	public GameObject menu;
	public GameObject level;
	public GameObject car;
	public GameObject camera;
	public Transform pivot;
	public AudioSource buttonSound;
	public GameObject soundOn;
	public GameObject soundOff;
	public GameObject toast;
	public GameObject agree;
	public GameObject accept;

	void Awake(){
		toast.gameObject.SetActive (false);
		Select.agree = agree;
		Select.accept = accept;
		Select.toast = toast;
		Select.gameController = gameObject;
		// Sound is reset to 1 every time this scene loads, so audio starts unpaused with the on
		// icon showing.
		PlayerPrefs.SetInt ("Sound", 1);
		Sound.soundOn = soundOn;
		Sound.soundOff = soundOff;
		menu.SetActive (true);
		level.SetActive (false);
		car.SetActive (false);
		// The camera's AutoRotate stays off until Car gives it a target.
		camera.GetComponent <AutoRotate> ().enabled = false;
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			AudioListener.pause = true;
			Sound.soundOn.gameObject.SetActive (false);
			Sound.soundOff.gameObject.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			AudioListener.pause = false;
			Sound.soundOn.gameObject.SetActive (true);
			Sound.soundOff.gameObject.SetActive (false);
		}
	}
	
	public void SelectLevel (string sceneName) {
		// LoadScene takes effect at the end of the frame, so the button sound call below still
		// runs.
		SceneManager.LoadScene (sceneName);
		buttonSound.Play ();
	}
	
	public void Menu () {
		menu.SetActive (true);
		level.SetActive (false);
		car.SetActive (false);
		buttonSound.Play ();
	}
	
	public void Level () {
		menu.SetActive (false);
		level.SetActive (true);
		car.SetActive (false);
		buttonSound.Play ();
	}
	
	public void Car () {
		menu.SetActive (false);
		level.SetActive (false);
		car.SetActive (true);
		camera.GetComponent <AutoRotate> ().target = pivot;
		// The last visit's selection goes with its preview, so one CarSelection shows one car.
		if (pivot.GetComponent <CarSelection> ()) {
			pivot.GetComponent <CarSelection> ().DestroyHide ();
			Destroy (pivot.GetComponent <CarSelection> ());
		}
		pivot.gameObject.AddComponent <CarSelection> ();
		// AutoRotate is enabled only after its target and the new CarSelection are in place.
		camera.GetComponent <AutoRotate> ().enabled = true;
		buttonSound.Play ();
	}
}
