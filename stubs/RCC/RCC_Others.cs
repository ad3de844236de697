// Stand-ins for the car-controller library's skidmark and AI driver components: plain components here.
using UnityEngine;

public class RCC_Skidmarks : MonoBehaviour { }

public class RCC_AICarController : MonoBehaviour { }
