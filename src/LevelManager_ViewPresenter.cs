/*
 * Holds the level objects; the gameplay scene assigns nine, all inactive.
 */
using UnityEngine;

public class LevelManager_ViewPresenter : MonoBehaviour
{
    public GameObject[] levels;
}
