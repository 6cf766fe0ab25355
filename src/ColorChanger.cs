/*
 * Shows green and hides blue while any collider is inside this trigger, and swaps them back on
 * exit.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour
{
    public GameObject green;
    public GameObject blue;

    public void OnTriggerEnter(Collider other)
    {
        green.SetActive(true);
        blue.SetActive(false);
    }
    public void OnTriggerExit()
    {
        green.SetActive(false);
        blue.SetActive(true);
    }
}
