/*
 * Button handlers that pick the steering input in RCC_Settings: steering wheel, arrows or tilt.
 * Each handler then hides this panel and shows ObjectivePannel.
 */
using UnityEngine;

public class ControlSelection : MonoBehaviour
{
    public GameObject ObjectivePannel;
    public void SteerSelect()
    {
        // Both flags are set on every choice, so an earlier pick never leaves two modes on.
        RCC_Settings.instance.useSteeringWheelForSteering = true;
        RCC_Settings.instance.useAccelerometerForSteering = false;
        gameObject.SetActive(false);
        ObjectivePannel.SetActive(true);
    }
    public void ArrowSelect()
    {
        RCC_Settings.instance.useAccelerometerForSteering = false;
        // Arrow mode is the case where both steering flags are off.
        RCC_Settings.instance.useSteeringWheelForSteering = false;
        gameObject.SetActive(false);
        ObjectivePannel.SetActive(true);
    }
    public void TiltSelect()
    {
        RCC_Settings.instance.useAccelerometerForSteering = true;
        RCC_Settings.instance.useSteeringWheelForSteering = false;
        gameObject.SetActive(false);
        ObjectivePannel.SetActive(true);
    }
}
