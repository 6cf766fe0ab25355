/*
 * Main menu panel: its store button hides the menu and pushes it on MenuManager's stack so the
 * store's back button can bring it back, and it lazily finds the _UIController on the "UI" object.
 */
using UnityEngine;
using UnityEngine.UI;
using System; // Required when using Event data.
using UnityEngine.SceneManagement; // Required to use SceneManager commands.

public class MainMenuViewPresenter : MonoBehaviour {
    
    _UIController _uiController;
    
    public _UIController mUIController {
        get {
            // ReferenceEquals tests the plain reference, so Find runs only while the field was
            // never assigned; the setter ignores its value.
            if (ReferenceEquals (_uiController, null)) {
                _uiController = GameObject.Find ("UI").GetComponent<_UIController> ();
            }
            return _uiController;
        }
        set { 
        }
    }

	public	Button		btnPlay;

	public	Button		_removeAds;

	public	Button		btnMoreApps;

		// Use this for initialization
		void Start () {

	
		}
		
		public void OnButtonClick (GameObject button)
	{
				if (button.name.Equals ("PlayButton")) {
				} else if (button.name.Equals ("SettingsButton")) {
				} else if (button.name.Equals ("MoreAppsButton")) {
				}
		}

    void OnEnable()
    {
		
     Debug.Log("Working");

    }

	public void Onclick_Store()
	{
		MenuManager.Instance._storePanel.gameObject.SetActive (true);

		MenuManager.Instance._menuStack.Push (this.gameObject);

		this.gameObject.SetActive (false);
	}
}
