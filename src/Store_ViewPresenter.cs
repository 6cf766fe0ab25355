/*
 * Store screen: on Start it copies its booster flags and multipliers into _DataManager, and
 * BuyBooster switches to the real-currency panel when coins are short. Back navigation pops
 * MenuManager's stack, returning either to the booster panel or to the screen that opened the
 * store.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store_ViewPresenter : MonoBehaviour {

	[Header("Daily Bonuses")]
	[Space(6)]

	[HideInInspector]
	public	bool	_useHealthBooster;

	[HideInInspector]
	public	bool	_useSpeedBooster;

	[HideInInspector]
	public	bool	_useEnemyDamageBooster;

	[HideInInspector]
	public	bool	_useShieldBooster;

	[HideInInspector]
	public	bool	_useTimerBooster	;

	[HideInInspector]
	public	int		_healthMultiplier;

	[HideInInspector]
	public	int		_speedMultiplier;

	[HideInInspector]
	public	int		_enemyDamageMultiplier;

	[Header("PANELS")]
	public	GameObject		Booster_Panel;
	public	GameObject		RealCurrency_Panel;

	void Start () {
		Update_Values ();
	}

	public	void	Update_Values()
	{
		if (_DataManager.Instance != null) 
		{
			_DataManager.Instance.Health_Multiplier = _healthMultiplier;
			_DataManager.Instance.Speed_Multiplier = _speedMultiplier;
			_DataManager.Instance.EnemyDamage_Multiplier = _enemyDamageMultiplier;
		
			_DataManager.Instance.UseShieldBooster = _useShieldBooster;
		
			_DataManager.Instance.UseTimeBooster = _useTimerBooster;
		}
	}


	public	void	BuyBooster(Store_Item obj)
	{

		_SoundManager.Instance.Play_ButtonClick_Sound ();

		if (_DataManager.Instance.Coins < obj.price) 
		{
			Booster_Panel.SetActive (false);
			// Pushing Booster_Panel lets On_Back_Pressed recognise this step and return to it
			// instead of leaving the store.
			MenuManager.Instance._menuStack.Push (Booster_Panel);
			RealCurrency_Panel.SetActive (true);
		}
	}


	public	void	On_Back_Pressed()
	{
		_SoundManager.Instance.Play_ButtonClick_Sound ();

        Debug.Log("OnBack pressed: " + MenuManager.Instance._menuStack.Peek().name);

        GameObject _lastPanel   =   MenuManager.Instance._menuStack.Pop ();

		     _lastPanel.SetActive  (true);

        // Compared by name: if the popped panel is Booster_Panel, only the currency panel closes;
        // otherwise the store closes, for example after level select pushed itself.
        if (_lastPanel.name == Booster_Panel.name)
        {
            RealCurrency_Panel.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive   (false);
        }



	}

	
}
