/*
 * Handles the destruction of the car it sits on. Explode shows a particle burst and plays a sound,
 * and a coroutine then hides the burst and the car after 0.6 seconds. The coroutine then raises
 * the level-failed event that the UI and sound managers subscribe to. Entering a trigger tagged
 * Water freezes the car's physics. The game manager is found through the object tagged Manager and
 * cached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using _CustomUtilities;
public class CollisionEx : MonoBehaviour 
{  
    GameObject manager;
    public GameObject _cameraPrefab;
	public Transform _cameraSpawnPosition;
    public GameObject _waterPSeffect;
	/// <summary>
	/// Searches by tag only while the cached reference compares equal to null, which in Unity
	/// includes a destroyed object.
	/// </summary>
	public GameObject Manager
	{
		get
		{
			if(manager == null)
				manager = GameObject.FindGameObjectWithTag("Manager");
			return manager;
		}
	}

	private void Start () 
	{ 
	}
	void OnEnable()
    {
        
    }

    void OnCollisionEnter(Collision coll)
    {
        Debug.Log("layer: " + coll.gameObject.layer);
    }
    _GameManager _gameManager;

    [SerializeField] ParticleSystem explosion_ps;
    [SerializeField] AudioClip explosion_sfx;
    [SerializeField] AudioSource audio_source;

    public _GameManager _Game_Manager
    {
        get
        {
            if (_gameManager.IsNull())
            {
                _gameManager = Manager.GetComponent<_GameManager>();
            }
            return _gameManager;
        }
    }
    private void OnTriggerEnter(Collider coll)
    {
        Debug.Log("trigger tag: " + coll.tag);
        if (coll.CompareTag("Water"))
        {
            // Making the entering body, this car's, kinematic stops its physics in the water.
            GetComponent<Rigidbody>().isKinematic = true;
        }
    
    }

    public void Explode()
    {
        explosion_ps.gameObject.SetActive(true);       
        explosion_ps.Play();
        audio_source.PlayOneShot(explosion_sfx);       
        StartCoroutine(Timer());
    }

    IEnumerator Timer()
    {
		// With the helicopter controller, a camera is spawned at the marker before the delay,
		// since the car itself is about to be hidden.
		if(_GameplayManager.Instance.SelectedController == eControllerType.Helicopter)
		{
			Instantiate(_cameraPrefab,_cameraSpawnPosition.position,_cameraSpawnPosition.rotation);
		}
        yield return new WaitForSeconds(0.6f);
        explosion_ps.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
        _EventManager.OnLevelFailed?.Invoke();
    }
}
