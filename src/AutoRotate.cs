/*
 * Orbits this object around target's position, turning 20 degrees per second about the downward
 * axis.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    public Transform target;
    void Update()
    {

        transform.RotateAround(target.transform.position, Vector3.down, 20 * Time.deltaTime);
    }
}
