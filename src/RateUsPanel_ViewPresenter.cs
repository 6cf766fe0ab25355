using UnityEngine;
using System; // Required when using Event data.
using UnityEngine.SceneManagement; // Required to use SceneManager commands.
using UnityEngine.UI; // Required when using UI elements.

public class RateUsPanel_ViewPresenter : MonoBehaviour{

    /// <summary>
    /// Unity creates components itself, so setup belongs in Awake or Start.
    /// </summary>
    public RateUsPanel_ViewPresenter()
    {
    }

    void Start()
    {
   
    }
}
