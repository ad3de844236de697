/*
 * Sets up a race scene and runs its start countdown. Awake applies the saved sound and control
 * settings and locks all eight cars. It then makes the car at the saved index the player's car: it
 * wires that car to the camera, buttons and wrong-way check, and strips its AI components. Start
 * clears both weapon flags and launches DoCount, which ticks 3, 2, 1 once a second, then shows GO,
 * starts the Timer and unlocks the cars. Update enlarges the countdown text every frame between
 * ticks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	
	public Text countDown;
	private int timeLeft = 3;
	public GameObject timer;
	public GameObject[] selectedCars; 
	private bool waitactive = false;
	public GameObject skidMarks;
	public GameObject wrongWay;
	public GameObject soundOn;
	public GameObject soundOff;
	private int index;
	private int isize;
	
	void Awake () {
		ActivateWeapon.skidMarks = skidMarks;
		index = PlayerPrefs.GetInt ("currentCarIndex");
		Sound.soundOn = soundOn;
		Sound.soundOff = soundOff;
		
		// Sound 0 mutes all audio and shows the off icon, and 1 unmutes it and shows the on icon.
		// Any other value changes neither.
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
		
		// MyControl 0, 1 or 2 is passed on as the control scheme. An object named Canvas must
		// exist.
		if(PlayerPrefs.GetInt ("MyControl") == 0){
			GameObject.Find ("Canvas").gameObject.GetComponentInParent <RCC_MobileButtons> ().ChangeController (0);
		}
		
		if(PlayerPrefs.GetInt ("MyControl") == 1){
			GameObject.Find ("Canvas").gameObject.GetComponentInParent <RCC_MobileButtons> ().ChangeController (1);
		}
		
		if(PlayerPrefs.GetInt ("MyControl") == 2){
			GameObject.Find ("Canvas").gameObject.GetComponentInParent <RCC_MobileButtons> ().ChangeController (2);
		}

		// selectedCars needs at least eight entries, and index from currentCarIndex must be a
		// valid position in it.
		for (int i = 0; i <= 7; i++) {
			selectedCars [i].gameObject.GetComponent <RCC_CarControllerV3> ().canControl = false;
		}
		
		selectedCars [index].gameObject.GetComponent <RCC_CarControllerV3> ().mySelf = "Player";
		
		RMCSmoothFollow.target = selectedCars [index].transform;

		// The chosen car must have children named PositionLablePref and MissileSpawn. Its own
		// position label is hidden from the player.
		RMCSmoothFollow.target.FindChild ("PositionLablePref").GetComponent <SpriteRenderer> ().enabled = false;

		RCC_MobileButtons.carControllers = RMCSmoothFollow.target.gameObject.GetComponent <RCC_CarControllerV3> ();
		
		FireButton.newTarget = RMCSmoothFollow.target;

		RMCSmoothFollow.target.gameObject.AddComponent <WrongWay> ();

		RMCSmoothFollow.target.gameObject.GetComponent <WrongWay> ().pivot = RMCSmoothFollow.target.FindChild ("MissileSpawn");

		RMCSmoothFollow.target.gameObject.GetComponent <WrongWay> ().wrongWay = wrongWay;
		
		// The player car gets fixed values for engine torque, top speed and brake, replacing
		// whatever its component held.
		RMCSmoothFollow.target.GetComponent <RCC_CarControllerV3> ().AIController = false;
		RMCSmoothFollow.target.GetComponent <RCC_CarControllerV3> ().engineTorque = 4300;
		RMCSmoothFollow.target.GetComponent <RCC_CarControllerV3> ().maxspeed = 370;
		RMCSmoothFollow.target.GetComponent <RCC_CarControllerV3> ().brake = 6450f;
		// Removing the AI driving, gun, special and missile scripts, plus the launcher on
		// MissileSpawn, leaves the car to player input.
		Destroy (RMCSmoothFollow.target.GetComponent <RCC_AICarController> ());
		Destroy (RMCSmoothFollow.target.GetComponent <GunFireAI> ());
		Destroy (RMCSmoothFollow.target.GetComponent <FireSpecialAI> ());
		Destroy (RMCSmoothFollow.target.GetComponent <MissileAI> ());
		Destroy (RMCSmoothFollow.target.transform.FindChild ("MissileSpawn").gameObject.GetComponent <MissileLauncherAI> ());
	}

	void Start(){
		PlayerPrefs.SetInt ("Weapon1isActive", 0);
		PlayerPrefs.SetInt ("Weapon2isActive", 0);
		StartCoroutine (DoCount ());
		
	}

	void Update () {
		isize = 0;
		while (isize < 10) {
			// Ten steps of 5 add 50 to the font size each frame. At 60 frames per second that is
			// about 3000 points within one tick, before DoCount resets it to 40.
			countDown.fontSize = countDown.fontSize + 5;
			isize ++;
		}
	
	}

	IEnumerator DoCount(){
		countDown.text = "" + timeLeft;
		GameObject.Find ("Alarm").gameObject.GetComponent <AudioSource> ().Play ();
		yield return new WaitForSeconds (1f);
		isize = 0;
		countDown.fontSize = 40;
		// Trace: timeLeft 3 shows 3, then new coroutines show 2 and 1. When it reaches 0, after
		// about three seconds, the GO branch runs instead of another tick.
		timeLeft--;
		if (timeLeft > 0) {
			StartCoroutine (DoCount ());
		}
		if (timeLeft == 0) {
			countDown.fontSize = 300;
			GameObject.Find ("Alarm1").gameObject.GetComponent <AudioSource> ().Play ();
			countDown.text = "GO..!!";
			StartCoroutine (Wait ());
			StopCoroutine (DoCount ());
			StopCoroutine (Wait ());
			// startTime is taken at the moment GO appears, so race time counts from here.
			timer.gameObject.GetComponent <Timer> ().enabled = true;
			timer.gameObject.GetComponent <Timer> ().startTime = Time.time;
			for (int i = 0; i <= 7; i++) {
				selectedCars [i].gameObject.GetComponent <RCC_CarControllerV3> ().canControl = true;
			}
		}
		
	}
	IEnumerator Wait (){
		yield return new WaitForSeconds (0.5f);
		countDown.gameObject.SetActive (false);
	}
	
}
