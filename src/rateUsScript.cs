using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class rateUsScript : MonoBehaviour
{
	public Sprite star;
	public Sprite FilledStar;
    public Button[] Stars;
    public Text Message;
	public GameObject rateUsPanel;
    // Use this for initialization
    void Start ()
	{
        Message.gameObject.SetActive(false);
    }
	public void RateUs(int value)
	{
		// Stars above the chosen index get the empty sprite, and stars at or below it the filled one.
		for (int i = 0; i < Stars.Length ; i++)
		{
			if(i>value)
	        {
                Stars[i].GetComponent<Image>().sprite = star;
	        }
            else { Stars[i].GetComponent<Image>().sprite = FilledStar; }
            Message.gameObject.SetActive(true);
            // Started once per star, so the message hides 2 s after the first coroutine finishes.
            StartCoroutine("Fade");
        }
        // Restores time for the freeze set when the rate-us panel opened.
        rateUsPanel.SetActive(false);
        Time.timeScale = 1;
        _DataManager.Instance.RateUs = 1;
        if (PlayerPrefs.GetInt("Music") == 0) { AudioManager.instance.PlayButtonSound(); }
    }
	// Update is called once per frame
	void Update ()
	{
		
	}
    IEnumerator Fade()
    {
        yield return new WaitForSeconds(2);
        Message.gameObject.SetActive(false);
    }
    public void PopUP()
    {
        if (PlayerPrefs.GetInt("Music") == 0) { AudioManager.instance.PlayButtonSound(); }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
        rateUsPanel.SetActive(false);
        Time.timeScale = 1;
        _DataManager.Instance.RateUs = 1;
    }
}
