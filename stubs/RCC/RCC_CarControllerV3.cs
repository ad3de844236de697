// Stand-in for the third-party car-controller library's car component: only the members the game's scripts use.
// Driving itself is the host's part.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public bool AIController;
    public bool useNOS;
    public float boostInput;
    public float engineTorque;
    public float maxspeed;
    public float brake;
    public string mySelf;

    /// <summary>Nitrous: adds boostInput to the car's forward speed.</summary>
    public void NOS()
    {
        if (useNOS)
        {
            GetComponent<Rigidbody>().velocity += transform.forward * boostInput;
        }
    }
}
