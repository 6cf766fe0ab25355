/*
 * Holds the shared game state and store keys, restores normal speed on load, and offers a
 * coroutine that activates an object after a delay.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public enum eGameState
{
    None, Gameplay, GameOver, GamePause,LevelPassed, Tutorial
}
public class _GameManager : MonoBehaviour
{
	public static _GameManager Instance;
	public eGameState currentGameState;

    public const string RemoveAds_IAP_Key = "com.usaf.removeads";
    public const string Tutorial_key_Prefs = "Tutorial_Shown";
    public const string _RemoveAdPrefs = "RemoveAds";

    void Awake () 
	{
        // Time scale survives scene loads, so a scene frozen by the UI would otherwise start
        // frozen.
        Time.timeScale = 1;
        Instance = this;
	}

	public System.Collections.IEnumerator Timer_To_Activate_Object(float time,GameObject go)
	{
		yield return new WaitForSeconds (time);

        go.SetActive(true);
	}
}
