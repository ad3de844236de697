using UnityEngine;
using Velnotia.PositionSystem;

/// <summary>
/// Shows the wrongWay warning while the player's car faces against the road.
/// </summary>
public class WrongWay : MonoBehaviour {

	public Transform pivot;
	public GameObject wrongWay;

	void Update () {
		wrongWay.SetActive (Vector3.Dot (pivot.forward, GetComponent <CarHandler> ().getRoadDirection ()) < 0);
	}
}
