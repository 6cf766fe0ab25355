/*
 * Sets time back to normal speed when the scene starts; the GameObject fields are only assigned in
 * the editor and not otherwise used here.
 */
using DG.Tweening;
using UnityEngine;

public class ButtonsTweening : MonoBehaviour
{
    public GameObject RateusPos;
    public GameObject playTarget;
    public GameObject moreTarget;
    public GameObject remAdsPos;
    public GameObject LogoPOS;
    public GameObject playButton;
    public GameObject moreButton;
    public GameObject LBoard;
    public GameObject RemoveAds;
    public GameObject RateUs;
    public GameObject Logo;
    public GameObject LeaderBoardPos;

    void Start()
    {
        // Ensures the scene runs at full speed even if an earlier scene left time slowed.
        Time.timeScale = 1;
    }
    void Update()
    {

    }


}
