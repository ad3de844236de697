/*
 * Spins this object at 50 degrees per second on each axis, with x and y reversed.
 */
using UnityEngine;

public class AutoRotateObject : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(new Vector3(-1, -1, 1) * Time.deltaTime * 50);
    }
}
