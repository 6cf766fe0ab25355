/*
 * Two static counters shared by all code, with no instance state.
 */
using UnityEngine;

public class ReverseParkCheck : MonoBehaviour
{
    public static int Score, TargetScore;
}
