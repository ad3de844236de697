using UnityEngine;

/// <summary>
/// Main camera. It sits behind and above target and looks at it. Disabling it freezes the camera.
/// </summary>
public class RMCSmoothFollow : MonoBehaviour {

	public static Transform target;
	public float distance = 10;
	public float height = 5;

	void Update () {
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.rotation = Quaternion.LookRotation (target.position - transform.position);
	}
}
