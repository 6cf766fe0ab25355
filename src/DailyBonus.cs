/*
 * Decides at launch whether a daily bonus is due and shows it. The last-open time is kept in
 * PlayerPrefs as text; when at least one whole day has passed since then, Fetch_Bonus picks the
 * first enabled, unshown BonusItem, and Show_Bonus marks and persists it, opens the bonus panel
 * and enables its button. The stored time is then overwritten with now.
 */
using UnityEngine;
using System;

public class DailyBonus : MonoBehaviour {
	
	public	BonusPanel_ViewPresenter	BonusPanel;
	private	const string	GAME_LAST_OPENED		=	"GAME_LAST_OPENED";
	private	const string	UNLOCK_ITEM_INDEX		=	"UNLOCK_ITEM_INDEX";
	private	const string	UNLOCK_DELAY			=	"UNLOCK_DELAY";
	private	const string	REWARD_TYPE				=	"REWARD_TYPE";
	const				int		REWARD_TYPE_COINS		=	0;
	const				int		REWARD_TYPE_ITEMS		=	1;
	[HideInInspector]
	public 				BonusItem[] bonusItems;
	private 			int unlockDelay 		= 1;						//Get items every X day
	private 			int unlockIndex			= 0;

    public GameObject _bonusPanelObject;

    private static DailyBonus instance = null;

	/// <summary>
	/// Lazy lookup of the scene's DailyBonus; the first access also runs InitializeDailyLoginBonus,
	/// separately from the call in Start.
	/// </summary>
	public	static DailyBonus Instance{

		get{

			if (instance == null) {
				Debug.Log ("Instance");
				instance = GameObject.FindObjectOfType (typeof(DailyBonus)) as DailyBonus;
				instance.InitializeDailyLoginBonus();
			}

			return instance;
		}
	}

	void Start () {
		Debug.Log ("Start of DailyBonus called");
	
		if (_DataManager.Instance.Total_Bonus_Given < 4) 
		{

		}

		if (DailyBonusManager.Instance._useDailyBonus) 
		{
			// Arrays are references, so flags set here are seen through DailyBonusManager too, and
			// BonusPanel reads rewards from the same items.
			bonusItems = DailyBonusManager.Instance._dailyBonuses;

			InitializeDailyLoginBonus();


		}

	}

	public void InitializeDailyLoginBonus()
	{

		DateTime	cTime		=	DateTime.Now;
		DateTime	llTime		=	Convert.ToDateTime	(PlayerPrefs.GetString (GAME_LAST_OPENED, cTime.ToString ()));		
		// With no saved time the default is the current time string, so the first launch stores
		// now; a launch within the same second also matches.
		if(llTime.ToString().CompareTo(cTime.ToString())==0)
		{
			//the current time and the player local time are the same
			saveCurrentTime();
		}else{
			Debug.Log("local and current time are not same last opened: "+llTime.ToString()+" current: "+cTime.ToString());
		} 

		LoadDailyBonusState ();
		// Reset after loading, so a saved delay does not change the one-day threshold.
		unlockDelay		=	1;

		if (Check_Time () >= unlockDelay) {
			Fetch_Bonus ();
		} else {
			Debug.Log ("No time to give bonus right now");
		}

        // Saved on every launch, so days count from the previous launch: opening every 12 hours
        // never reaches a whole day.
        saveCurrentTime();
    }
		
	private void LoadDailyBonusState()
	{
        unlockIndex = PlayerPrefs.GetInt(UNLOCK_ITEM_INDEX, 0);
		unlockDelay	= PlayerPrefs.GetInt(UNLOCK_DELAY, 1);
	}
		
	private void SaveDailyBonusState()
	{
        PlayerPrefs.SetInt(UNLOCK_ITEM_INDEX, unlockIndex);
		PlayerPrefs.SetInt(UNLOCK_DELAY, unlockDelay);
		PlayerPrefs.Save();
	}

	public string CheckDailyBonus()
	{
		return null;
	}


	void saveCurrentTime()
	{
		PlayerPrefs.SetString(GAME_LAST_OPENED,	DateTime.Now.ToString());
		PlayerPrefs.Save();
	}
		
	public void ShowDailyBonusPopUp()
	{
	}

	public void Give_Bonus()
	{

		for (int i = 0; i < bonusItems.Length; i++) 
		{
		
			if (bonusItems [i]._useBonus) 
			{
			
				if (!bonusItems [i]._bonusGiven) 
				{
					bonusItems [i]._bonusGiven = true;

				}


			}
		
		}
	}

	long Check_Time()
	{
        
		DateTime	cTime		=	DateTime.Now;
		DateTime	llTime		=	Convert.ToDateTime	(PlayerPrefs.GetString (GAME_LAST_OPENED, cTime.ToString ()));		

		Debug.Log("Last Opened Time: "+llTime.ToString());

		Debug.Log("Difference"+cTime.Subtract(llTime).ToString());

		TimeSpan diff	=	cTime.Subtract(llTime);

		// Whole days only: 1 day 23 hours gives 1 and 23 hours gives 0; a negative span from a
		// clock set back counts as 0.
		long days		=	diff.Days;

		Debug.Log ("Days" + days);

		if (days < 0) {
			days = 0;
		}

		return days;

	}

    public void Fetch_Bonus()
    {
        // Check bonuses which are yet to show first.

        for (int i = 0; i < bonusItems.Length; i++)
        {

            // The lowest index that is enabled and not yet given is shown, one per launch.
            if (!bonusItems[i]._bonusGiven && bonusItems[i]._useBonus)
            {
                Show_Bonus(bonusItems[i]);
                return;
            }
        }

        // Reached when every enabled bonus is given; this clears the flag in memory only.
        DailyBonusManager.Instance._useDailyBonus = false;
    }

	void Show_Bonus(BonusItem _bonusToShow)
	{
		_bonusToShow._bonusGiven = true;

		_bonusPanelObject.SetActive (true);

		// The bonus id indexes the panel's button list, so it must be within that array.
		BonusPanel.Activate_Bonus_Button (_bonusToShow.id);

		_bonusToShow.Save_Item ();

		// Update Total bonus given.

		_DataManager.Instance.Total_Bonus_Given += 1;

	

		saveCurrentTime ();
	}
}
