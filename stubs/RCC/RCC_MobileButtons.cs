// Stand-in for the car-controller library's mobile controls: records the control mode for the player's car.
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
    public static RCC_CarControllerV3 carControllers;
    /// <summary>0 arrows, 1 tilt, 2 steering wheel.</summary>
    public int controllerType;

    public void ChangeController(int index)
    {
        controllerType = index;
    }
}
