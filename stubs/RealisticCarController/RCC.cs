// Stand-in for Realistic Car Controller: the steering settings, the controller's brake and the dashboard speed.
using UnityEngine;

public class RCC_Settings
{
    public static RCC_Settings instance = new RCC_Settings();
    public static RCC_Settings Instance { get { return instance; } }
    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float brake;
}

public class RCC_DashboardInputs : MonoBehaviour
{
    /// <summary>The active car's speed in km/h, from its body's velocity.</summary>
    public static float mySpeed
    {
        get
        {
            var car = FindObjectOfType<RCC_CarControllerV3>();
            return car ? car.GetComponent<Rigidbody>().velocity.magnitude * 3.6f : 0;
        }
    }
}
