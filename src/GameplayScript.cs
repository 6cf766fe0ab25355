/*
 * Handles the player car's revive and level end. A revive stops the car, moves it to
 * ResetPosition, tells _UIController to revive, and clears the brake two seconds later. Entering a
 * collider tagged Pass fires the level-passed event.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GameplayScript : MonoBehaviour
{
    public GameObject ResetPosition;
    public AudioClip CoinsSound;
    AudioSource coinsAudioSource;

    private void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        
    }

    void Update()
    {
    }

    public void plusOneFade()
    {
    }



    public void ReviveReward()
    {
        // Zeroes the velocity so the car does not carry its old momentum to the reset point.
        FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        gameObject.transform.position = ResetPosition.transform.position;
        gameObject.transform.rotation = ResetPosition.transform.rotation;
        _UIController.Instance.ReviveFunctionality();

        // Release sets brake to 0 after 2 seconds of scaled time.
        Invoke("Release",2);

    }
    public void OnReviveCalled()
    {
        // GetInt returns 0 when Music was never saved, so the sound also plays in that case.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            AudioManager.instance.PlayButtonSound();
        }
    }

    public void Release()
    {
        gameObject.GetComponent<RCC_CarControllerV3>().brake = 0f;
    }


    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Pass")
        {
            _EventManager.OnLevelPassed.Invoke();
        }
    }
}
