/*
 * Runs the level-select screen. Enabling it unlocks level buttons up to
 * _DataManager.LevelsUnlocked; choosing a level stores its number, shows the loading image and
 * loads the gameplay scene. Panels slide in and out with DOTween moves between two marker
 * transforms, while back and store navigation use MenuManager's panel stack.
 */
using UnityEngine;
using DG.Tweening;
using System; // Required when using Event data.
using UnityEngine.SceneManagement; // Required to use SceneManager commands.
using UnityEngine.UI; // Required when using UI elements.

public class LevelSelection_ViewPresenter : MonoBehaviour
{

    public  GameObject Level_Selection_Panel;

    public GameObject Level_Locked_Panel;

    public ObjectivePanel_ViewPresenter Objective_Panel;

    public  Transform _sampleCanvasPosition;

    public  Transform _sampleAwayPosition;

    public Button btn_back;

    public Button btn_select;

    public Button rewardedVideo;

    public Button[] btn_levels;

    public string[] Missions_Objectives;

    public GameObject Loading_Image;

    public void Select_Level(int levelNo)
    {
        // The click sound plays only when the stored Music value is 0.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            AudioManager.instance.PlayButtonSound();
        }

        // Stored before the scene load starts, so the chosen number is in place when the scene
        // changes.
        _DataManager.Instance.CurrentLevelNo = levelNo;

        Loading_Image.gameObject.SetActive(true);

        OnSelectPress();

    }

    void OnEnable()
    {
        Check_level_unlocked();

    }

    public void Ok_Pressed_LockedLevel()
    {
        Level_Locked_Panel.transform.DOMove(_sampleAwayPosition.position, 0.3f, false);
        Level_Selection_Panel.transform.DOMove(_sampleCanvasPosition.position, 0.4f, false);
    }

    void OkPressed_ObjectivePanel()
    {
        _SoundManager.Instance.Play_ButtonClick_Sound();

        Objective_Panel.transform.DOMove(_sampleAwayPosition.position, 0.3f, false);
        Level_Selection_Panel.transform.DOMove(_sampleCanvasPosition.position, 0.4f, false);
    }

    public void On_Back_Pressed()
    {
        // Pop throws on an empty stack, so the panel that opened this one must have been pushed
        // first, as On_Play_Button_Pressed does.
        MenuManager.Instance._menuStack.Pop().SetActive(true);

        this.gameObject.SetActive(false);


    }

    public void BackButton()
    {

        if (PlayerPrefs.GetInt("Music") == 0)
        {
            AudioManager.instance.PlayButtonSound();
        }
    }

    public void Check_level_unlocked()
    {
        // Runs from 1 through LevelsUnlocked inclusive, leaving button 0 as placed; with
        // LevelsUnlocked 9 and five buttons, only buttons 1 to 4 change because of the length
        // check.
        for (int i = 1; i <= _DataManager.Instance.LevelsUnlocked; i++)
        {
			if (i < btn_levels.Length) 
			{
				btn_levels [i].interactable = true;

				btn_levels [i].transform.GetChild (0).gameObject.SetActive (false);
			}
        }
    }

    public void OnSelectPress()
    {
        Application.LoadLevel("Scene_Gameplay");
    }

    public void Onclick_Store()
    {
        _SoundManager.Instance.Play_ButtonClick_Sound();

        MenuManager.Instance._storePanel.gameObject.SetActive(true);

        MenuManager.Instance._menuStack.Push(this.gameObject);

        this.gameObject.SetActive(false);
    }
}
