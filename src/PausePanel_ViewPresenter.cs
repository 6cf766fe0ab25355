/*
 * Exposes the pause panel's objective text for other scripts to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanel_ViewPresenter : MonoBehaviour {

	[SerializeField] public Text _objectiveText;
}
