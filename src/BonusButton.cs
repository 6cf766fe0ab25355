/*
 * Caches a bonus button's Button and the Text on its first child so the bonus panel can enable and
 * relabel it by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusButton : MonoBehaviour {

	[HideInInspector]
	public int _bonusId;

	[HideInInspector]
	public Button _bonusButton;

	[HideInInspector] public Text _bonusText;

	void Awake()
	{
		_bonusButton = this.GetComponent<Button> ();
		_bonusText = this.transform.GetChild (0).GetComponent<Text> ();
	}
	// Use this for initialization
	void Start () {
		
	}
}
