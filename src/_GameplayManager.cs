/*
 * Picks the level shown when gameplay starts. Unless Debug_Mode is set, the saved level number is
 * cast to eLevelSelect, and the level object at that index is activated.
 */
using UnityEngine;
using _CustomUtilities;

public enum eGameplayType
{
    None,Pursue_Cops,Catch_As_Cops
}
public enum eControllerType
{
    None,Helicopter,Tilt,Button,Drag
}
public class _GameplayManager : MonoBehaviour
{
	public static _GameplayManager Instance;
	[Tooltip("On enabling, game will not over in any case.")]
    public bool Debug_Mode;
	[Space]
	public LevelManager_ViewPresenter levelManagerViewPresenter;
	public eLevelSelect selectLevel;
	public eControllerType SelectedController;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (_AdsManager.mShowAds)
            Debug.Log("GPEND AD LOADED");
        if (!Debug_Mode)
        {
            Debug.Log("This is not a debug mode");
			selectLevel = (eLevelSelect)_DataManager.Instance.CurrentLevelNo;
        }
		// Enum order maps Level1 to index 0 through Level9 to 8, matching the wrap to nine levels
		// in _UIController.Next_Level.
		levelManagerViewPresenter.levels[(int)selectLevel].gameObject.SetActive(true); 
    }
}

public enum eLevelSelect
{
	Level1,Level2,Level3,Level4,Level5,Level6,Level7,Level8,Level9
}
