using UnityEngine;

/// <summary>
/// The car's own name. Blasts compare it with a shot's s to spare the shooter.
/// </summary>
public class MyName : MonoBehaviour {

	public string mySelf;
}
