using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Race clock. GameController enables it at GO and sets startTime.
/// </summary>
public class Timer : MonoBehaviour {

	public float startTime;

	void Update () {
		float time = Time.time - startTime;
		// Shown as "mm : ss", e.g. "01 : 05". FinishDestroy copies this text as a car's time.
		transform.GetChild (0).GetComponent <Text> ().text = string.Format ("{0:00} : {1:00}", (int)(time / 60), (int)(time % 60));
	}
}
