/*
 * Exposes two shared static floats, baseValue 110 and multiplierValue 5.5.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

    public static float baseValue = 110, multiplierValue = 5.5f;
}
