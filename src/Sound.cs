using UnityEngine;

/// <summary>
/// Sound icon buttons. Sound is saved as 0 for off and 1 for on, as LoadLevel and GameController
/// read it back.
/// </summary>
public class Sound : MonoBehaviour {

	public static GameObject soundOn;
	public static GameObject soundOff;

	public void SoundOff () {
		AudioListener.pause = true;
		PlayerPrefs.SetInt ("Sound", 0);
		soundOn.SetActive (false);
		soundOff.SetActive (true);
	}

	public void SoundOn () {
		AudioListener.pause = false;
		PlayerPrefs.SetInt ("Sound", 1);
		soundOn.SetActive (true);
		soundOff.SetActive (false);
	}
}
