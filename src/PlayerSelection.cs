/*
 * Runs a car picker in which one car at a time is tweened with DOTween to the Inner point, while
 * the car leaving slides to OutLeft or OutRight. Every move copies the shown index into
 * _DataManager.Instance.CurrentCarNo. Ownership lives in isBuy, which Start may replace with
 * _DataManager.Instance.currentPlayer, and prices come from UnicornPrice; both are read at
 * currentCar. Next, Previous and SetValue each end by calling CharacterToBuy, which switches
 * between the Owned label and the buy panel, and then SpecsPannelShow, which fills the four stat
 * bars. Coins are kept in the PlayerPrefs key CoinsController, and BuyPlayer deducts prices there
 * before refreshing the coin label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Car menu that slides cars between three points, shows stats and buys locked cars with coins.
/// _Player, isBuy and UnicornPrice share the index currentCar and must cover every index used.
/// </summary>
public class PlayerSelection : MonoBehaviour
{


    public GameObject[] _Player;
    public Material[] _Material;
    /// <summary>
    /// Index of the car in the Inner slot; it starts at 0, and Start sets the shared CurrentCarNo
    /// to 0 to match.
    /// </summary>
    int currentCar = 0;
    public Button PlayButton;
    public List<int> UnicornPrice;
    public Text PriceText;
    /// <summary>
    /// Ownership flags by car index; Start may swap in the array from
    /// _DataManager.Instance.currentPlayer, and BuyPlayer hands the array back there after a
    /// purchase.
    /// </summary>
    public bool[] isBuy;
    public GameObject Player;
    [Header("Transform Points")]
    public Transform OutLeft;
    public Transform Inner;
    public Transform OutRight;
    public Image Bar1;
    public Image Bar2;
    public Image Bar3;
    public Image Bar4;
    public Image nextButton;
    public Image previousButton;
    public GameObject BuyPanel;
    public Text UnsufficientBalance;
    public Text TotalCoins;
    bool PannelCheck = false;
    public GameObject Store;
    public GameObject CharacterSelection;

    /// <summary>
    /// Runs each time the menu is enabled, and on the first enable it runs before Start. It creates
    /// CoinsController with 0 when the key is missing, then shows the balance. When the buses pref
    /// is 1, it marks cars 1 and 2 as owned in whichever array isBuy holds at that moment.
    /// </summary>
    public void OnEnable()
    {
        if (!PlayerPrefs.HasKey("CoinsController"))
        {
            PlayerPrefs.SetInt("CoinsController", 0);
        }
        TotalCoins.text = PlayerPrefs.GetInt("CoinsController").ToString();
        if (PlayerPrefs.GetInt("buses") == 1)
        {

            isBuy[1] = true;
            isBuy[2] = true;


        }
    }

    /// <summary>
    /// Only refreshes the coin label from PlayerPrefs; BuyPlayer calls it right after deducting a
    /// price.
    /// </summary>
    public void ResetPrefs()
    {
        TotalCoins.text = PlayerPrefs.GetInt("CoinsController").ToString();

    }

    /// <summary>
    /// Resets the shared car number to 0, adopts the shared ownership array when it is non-empty,
    /// and slides car 0 to the Inner point.
    /// </summary>
    void Start()
    {
        _DataManager.Instance.CurrentCarNo = 0;

        if (_DataManager.Instance.currentPlayer.Length != 0)
        {
            isBuy = _DataManager.Instance.currentPlayer;
        }

        // Only the owned case is handled here; for an unowned first car the price text and buy
        // panel keep their scene state until CharacterToBuy runs.
        if (isBuy[currentCar])
        {
            PriceText.text = "Owned";
            BuyPanel.SetActive(false);
        }

        _Player[currentCar].transform.DOMove(Inner.position, 0.75f);
        SpecsPannelShow();

    }

    public void Next()
    {

        // Index 2 is the last one Next reaches. For example, from 1 Next moves to 2, but the Next
        // button only hides on the following press, which changes nothing else.
        if (currentCar == 2)
        {
            nextButton.gameObject.SetActive(false);
            return;
        }
        // Stepping on from the first car makes Previous usable again.
        previousButton.gameObject.SetActive(true);

        // The click sound plays only when the Music pref is 0, the same test each button handler
        // in this class uses.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            AudioManager.instance.PlayButtonSound();
        }

        // The outgoing car slides left over 0.75 seconds, and the index is bumped between the two
        // tweens so the second one moves the new car.
        _Player[currentCar].transform.DOMove(OutLeft.position, 0.75f);
        currentCar++;

        _Player[currentCar].transform.DOMove(Inner.position, 0.75f);
        CharacterToBuy(currentCar);
        _DataManager.Instance.CurrentCarNo = currentCar;

        Debug.Log("car pref Selected : " + _DataManager.Instance.CurrentCarNo);
        SpecsPannelShow();

    }

    public void Previous()
    {
        // Index 0 is the lower bound: pressing Previous there only hides the Previous button.
        if (currentCar == 0)
        {
            previousButton.gameObject.SetActive(false);
            return;
        }
        nextButton.gameObject.SetActive(true);


        // Mirror of Next: the outgoing car leaves to the right before the index drops.
        _Player[currentCar].transform.DOMove(OutRight.position, 0.75f);
        currentCar--;

        if (PlayerPrefs.GetInt("Music") == 0)
        {
            AudioManager.instance.PlayButtonSound();
        }
        _Player[currentCar].transform.DOMove(Inner.position, 0.75f);
        CharacterToBuy(currentCar);
        _DataManager.Instance.CurrentCarNo = currentCar;

        Debug.Log("car pref Selected : " + _DataManager.Instance.CurrentCarNo);
        SpecsPannelShow();
    }

    public void PlayButtonPressed()
    {
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            AudioManager.instance.PlayButtonSound();
        }

        if (_DataManager.Instance.CurrentNo == 0)
        {
        }
    }
    public void BackButtonPressed()
    {
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            AudioManager.instance.PlayButtonSound();
        }
    }
    /// <summary>
    /// Every caller passes currentCar, which the price lookup reads directly. Owned cars show Play
    /// and hide the buy panel; unowned cars hide Play and show the price on the panel.
    /// </summary>
    void CharacterToBuy(int index)
    {
        if (isBuy[index])
        {
            PlayButton.gameObject.SetActive(true);
            PriceText.text = "Owned";
            BuyPanel.SetActive(false);

        }
        else
        {
            PlayButton.gameObject.SetActive(false);
            // The price is in coins, shown as a plain number.
            PriceText.text = UnicornPrice[currentCar].ToString();
            BuyPanel.SetActive(true);

        }

    }

    /// <summary>
    /// With enough coins, it sets the flag, shares the array, deducts the price and redraws both
    /// the balance and the owned state. Otherwise it shows the low-balance text for one second.
    /// Example: 500 coins and a price of 300 leave 200 and an owned car, while 200 coins change
    /// nothing but the message. An already owned car returns before the sound plays.
    /// </summary>
    public void BuyPlayer()
    {
        if (isBuy[currentCar])
        {
            return;
        }
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            AudioManager.instance.PlayButtonSound();
        }
        if (PlayerPrefs.GetInt("CoinsController") >= UnicornPrice[currentCar])
        {
            isBuy[currentCar] = true;
            _DataManager.Instance.currentPlayer = isBuy;

            PlayerPrefs.SetInt("CoinsController", PlayerPrefs.GetInt("CoinsController") - UnicornPrice[currentCar]);
            ResetPrefs();
            CharacterToBuy(currentCar);
        }

        else
        {
            UnsufficientBalance.gameObject.SetActive(true);
            // Invoke finds NotEnoughBalance by its name string, so renaming that method stops the
            // text from hiding.
            Invoke("NotEnoughBalance", 1f);
        }

    }

    /// <summary>
    /// Jumps straight to CarVal: that car slides to Inner and every other car slides to OutLeft,
    /// including those that were on the right. It neither plays the click sound nor changes the
    /// arrow buttons. CarVal must be a valid index of _Player and isBuy, and of UnicornPrice when
    /// the car is unowned.
    /// </summary>
    public void SetValue(int CarVal)
    {
        for (int i = 0; i < _Player.Length; i++)
        {
            if (i == CarVal)
            {
                _Player[i].transform.DOMove(Inner.position, 0.75f);
            }
            else
            {
                _Player[i].transform.DOMove(OutLeft.position, 0.75f);
            }
        }
        currentCar = CarVal;
        CharacterToBuy(currentCar);
        _DataManager.Instance.CurrentCarNo = currentCar;

        Debug.Log("car pref Selected : " + _DataManager.Instance.CurrentCarNo);
        SpecsPannelShow();
    }


    void NotEnoughBalance()
    {
        UnsufficientBalance.gameObject.SetActive(false);
    }
    /// <summary>
    /// Sets the four bars from fixed fractions per index, where fillAmount runs from 0 for an empty
    /// bar to 1 for a full bar. An index outside 0 to 3 leaves the bars as they were.
    /// </summary>
    public void SpecsPannelShow()
    {

        switch (currentCar)
        {
            case 0:
                Bar1.fillAmount = 0.6f;
                Bar2.fillAmount = 0.7f;
                Bar3.fillAmount = 0.5f;
                Bar4.fillAmount = 0.8f;
                break;
            case 1:
                Bar1.fillAmount = 0.7f;
                Bar2.fillAmount = 0.8f;
                Bar3.fillAmount = 0.6f;
                Bar4.fillAmount = 0.9f;
                break;
            case 2:
                Bar1.fillAmount = 0.8f;
                Bar2.fillAmount = 0.8f;
                Bar3.fillAmount = 0.9f;
                Bar4.fillAmount = 0.8f;

                break;
            case 3:
                Bar1.fillAmount = 0.9f;
                Bar2.fillAmount = 0.7f;
                Bar3.fillAmount = 0.8f;
                Bar4.fillAmount = 0.9f;
                break;
        }
    }



}
