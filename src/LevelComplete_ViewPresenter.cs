/*
 * Exposes the level-complete screen's next, restart, main-menu and remove-ads buttons to other
 * scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete_ViewPresenter : MonoBehaviour {

	[SerializeField] public Button next_btn;
	[SerializeField] public Button restartLevel_btn;
	[SerializeField] public Button mainMenu_btn;
    [SerializeField] public Button _removeAds;

}
