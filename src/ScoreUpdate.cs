/*
 * Animates the score and distance labels so they count up from the current score to their targets
 * over duration seconds, and tracks the highest dashboard speed seen while the level has not
 * failed. Start launches the counting coroutine with counter as its target and resets the peak
 * speed. Update then raises tempSpeed on any frame where the dashboard speed is higher and the
 * level has not failed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreUpdate : MonoBehaviour
{
    /** Public members **/
    public float duration = 0.5f;
    public Text ScoreText;
    public Text DistanceText;
    public Text SpeedText;
    /** Private members **/
    private int score;
    private int distance;
    private float Speed;
    private int targetDistance = 90;
    public int counter;
    private static float tempSpeed;
    private bool check;
    private int dist;


    void Start()
    {
        Count(counter);
        tempSpeed = 0;
        dist = 0;
        Speed = RCC_DashboardInputs.mySpeed;
    }

    void Update()
    {
        if (RCC_DashboardInputs.mySpeed > tempSpeed && !_UIController.LvlFail)
        {
            tempSpeed = RCC_DashboardInputs.mySpeed;
        }
    }

    /** Starts the coroutine **/
    void Count(int target)
    {
        StartCoroutine("CountTo", target);
    }

    IEnumerator CountTo(int target)
    {
        int start = score;
        float timer = 0;
        while (timer < duration)
        {
            float progress = timer / duration;
            score = (int)Mathf.Lerp(start, target, progress);
            // Distance starts from the score's start value, not a distance of its own; with
            // duration 0.5, timer 0.25 and counter 100 from 0, progress is 0.5, so score is 50 and
            // distance 45.
            distance = (int)Mathf.Lerp(start, targetDistance, progress);
            ScoreText.text = score.ToString();
            DistanceText.text = distance.ToString() + " m.";
            SpeedText.text = "90";
            yield return null;
            timer += Time.deltaTime;
        }
        // The texts end on the final values, not the last frame's.
        score = target;
        distance = targetDistance;
        ScoreText.text = score.ToString();
        DistanceText.text = distance.ToString() + " m.";


    }

}
