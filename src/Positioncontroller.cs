using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's place. PositionLabelController writes the place label's name to position.
/// </summary>
public class Positioncontroller : MonoBehaviour {

	public static string position;

	void Update () {
		GetComponent <Text> ().text = position;
	}
}
