/*
 * Exposes the gameplay HUD's timer text, pause button and level text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUI_ViewPresenter : MonoBehaviour {

	[SerializeField] public Text Timer_Text;
	[SerializeField] public Button btn_pauseButton;
    [SerializeField] public Text LevelText;

}
