/*
 * Moves a civilian along a spline and stops it while a bus or truck is close ahead; being hit by
 * one plays a sound and raises level failure once per enable.
 */
using UnityEngine;
using SWS;

public class _HumanManager : MonoBehaviour {

	bool				_levelFailed;

	RaycastHit[]		hit;

	Animation			anim;

	splineMove			spline;

	void OnEnable()
	{
		_levelFailed	=	false;

		anim	=	this.GetComponent<Animation>();

		spline	=	this.GetComponent<splineMove>();
	}

	void OnCollisionEnter(Collision coll) 
	{
		if (coll.collider.CompareTag ("Bus") || coll.collider.CompareTag ("Truck")) 
		{
			Debug.Log ("Civilian got hit.");

			this.GetComponent<AudioSource> ().Play ();

			if (!_levelFailed) 
			{
				Debug.Log ("gameOver due to Human Manager");
				
				_EventManager.OnLevelFailed.Invoke ();
				
				_levelFailed = true;
			}
		}
	}

	void FixedUpdate()
	{
		// Sweeps a sphere of radius 4 up to 7 units forward on each physics step.
		hit = Physics.SphereCastAll (transform.position, 4f, transform.forward,7f);

		// With no hits, the last speed and animation stay as they were.
		for (int i = 0; i < hit.Length; i++) {
			
			if (hit [i].collider.CompareTag ("Truck") || hit [i].collider.CompareTag ("Bus")) {

				Debug.Log ("Raycast hit");

				spline.ChangeSpeed (0);

				anim.Play ("idle");

				// A bus or truck ahead wins over the colliders found after it.
				break;
			}

			else {
				anim.Play ("walk");
				spline.ChangeSpeed(1);
			}
		}

	}
}
