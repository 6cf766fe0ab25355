using UnityEngine;

/// <summary>
/// Where a revive puts the car back.
/// </summary>
public class ResetPositionManager : MonoBehaviour
{
    public Transform resetPosition;
    public Transform resetRotation;
}
