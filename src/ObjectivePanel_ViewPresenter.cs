/*
 * Exposes the objective panel's text and OK button to other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectivePanel_ViewPresenter : MonoBehaviour {

	[SerializeField] public Text objective_text;
	[SerializeField] public Button ok_btn;	
}
