// Stand-in for the car-physics asset's camera (RCCCarCamera): it holds the player car's controller.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public static CarController carScript;
}

/// <summary>Stand-in for the asset's car controller: the one field that src/ sets.</summary>
public class CarController : MonoBehaviour
{
    public bool steeringWheelControl;
}
