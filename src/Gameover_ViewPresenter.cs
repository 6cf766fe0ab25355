/*
 * Exposes the game-over screen's restart, main-menu and remove-ads buttons to other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gameover_ViewPresenter : MonoBehaviour {

	[SerializeField] public Button restartLevel_btn;
	[SerializeField] public Button mainMenu_btn;
    [SerializeField] public Button _removeAds;
}
