/*
 * On start, copies the coin total from _DataManager into both the main menu and car selection
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class coinsManager : MonoBehaviour {

    public Text CoinsMainMenu;
    public Text CarSelectionCoins;
	void Start ()
    {
        CoinsMainMenu.text = _DataManager.Instance.Coins.ToString();
        CarSelectionCoins.text = _DataManager.Instance.Coins.ToString();
    }
	
}
