/*
 * Controls the menu scene's panels. Awake publishes the instance other panels use for the shared
 * _menuStack, which holds panels to reactivate on back, and enabling resets to the main menu. Play
 * pushes the main menu and opens level select, Escape on the main menu shows menu ads and slides
 * the exit panel in, and the exit panel either quits or slides away.
 */
using UnityEngine;
using DG.Tweening;
using System; // Required when using Event data.
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement; // Required to use SceneManager commands.
using UnityEngine.UI; // Required when using UI elements.

public class MenuManager : MonoBehaviour
{
    public static MenuManager Instance;

	[Tooltip("Enabling Debug Mode will unlock all levels for testing")]
	public	bool	Debug_Mode;

	public	Transform		_sampleCanvasPosition;
	public	Transform		_sampleAwayPosition;
	public	Stack<GameObject>			_menuStack = new Stack<GameObject>();
	public	MainMenuViewPresenter _mainMenu_Panel;
	public	LevelSelection_ViewPresenter _levelSelection_Panel;
	public	BonusPanel_ViewPresenter	_bonus_Panel;
	public	GameObject Exit_Panel;
	public	RawImage Loading_Image;
    public  bool    useDailyBonus;
	[HideInInspector]
	public Store_ViewPresenter _storePanel;
	[HideInInspector]
	public bool _showStore;
	public	GameObject StoreObjects;
	public Text _coinstext;


        

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () 
	{
	
	}

	void OnEnable()
	{
		_mainMenu_Panel.gameObject.SetActive (true);

		_levelSelection_Panel.gameObject.SetActive (false);

		Loading_Image.gameObject.SetActive (false);

		// Sets time back to normal speed whatever it was on entry.
		Time.timeScale = 1;


	}

	public void On_Play_Button_Pressed()
	{

		_mainMenu_Panel.gameObject.SetActive (false);

		// Pushed so the level-select back button can pop and reactivate the main menu.
		_menuStack.Push (_mainMenu_Panel.gameObject);

		_levelSelection_Panel.gameObject.SetActive (true);

	}



	// Update is called once per frame
	void Update () {
		// GetKeyUp fires once per release, and the active check keeps the exit panel from opening
		// over other panels.
		if (Input.GetKeyUp(KeyCode.Escape) && _mainMenu_Panel.gameObject.activeInHierarchy )
		{	
			_AdsManager.show_Menu_Ads ();


			Exit_Panel.transform.DOMove (_sampleCanvasPosition.position, 0.4f);
		}
	}

	public void Exit_Panel_Button_Pressed(bool quit)
	{
		_SoundManager.Instance.Play_ButtonClick_Sound ();

		if (quit) 
		{
			
			Application.Quit ();
		}
		else
		{
			Exit_Panel.transform.DOMove (_sampleAwayPosition.position, 0.4f);
		}
	}


	public	void	More_Apps()
	{
		Application.OpenURL ("market://search?q=Calvetec");
	}

		public	void	RateUs()
		{
				Application.OpenURL("market://details?id=com.calvetec.high.school.gangster.bully.student");
		}


	void PurchaseSuccessfull(string category, string id, float amount)
	{

		Debug.Log ("Purchase Successfull called");

		// Only this fixed product id turns ads off and hides the main menu's remove-ads button.
		if (id == "com.zalterel.removeads") 
		{
			_AdsManager.mShowAds = false;

			this._mainMenu_Panel._removeAds.gameObject.SetActive (false);
		}
	}

	public	void	Buy_Item()
	{
		_SoundManager.Instance.Play_ButtonClick_Sound ();

		Debug.Log ("Buy Item Called");

	}

    public  void    Restore()
    {



    }
}
