/*
 * When the player enters, hides this trigger and tells CheckPointManager to arm the next
 * checkpoint. If point is set, it also shows flicker, freezes the player's Rigidbody and slows
 * time to 0.8, and Wait undoes all three later.
 */
using DG.Tweening;
using UnityEngine;

public class CheckPointTrigger : MonoBehaviour {

    public CheckPointManager cpm;
    public bool point;
    public Collider other;
    public GameObject flicker;
    void Start()
    {
        cpm = FindObjectOfType<CheckPointManager>();

    }

    public void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Player")
        {
            // Kept so Wait can unfreeze this same player.
            other = col;
            if (point == true)
            {

                flicker.SetActive(true);
                col.gameObject.GetComponentInParent<Rigidbody>().isKinematic = true;

                 Time.timeScale = 0.8f;

                transform.gameObject.SetActive(false);
                cpm.NextCheckPoint();
                // Invoke counts scaled time, so at 0.8 scale the 5 seconds last about 6.25 real
                // seconds.
                Invoke("Wait", 5);
            }
            else
            {
                transform.gameObject.SetActive(false);
                cpm.NextCheckPoint();
            }
        }
    }
    public void Wait()
    {
        Time.timeScale = 1;
        flicker.SetActive(false);
        other.gameObject.GetComponentInParent<Rigidbody>().isKinematic = false;

    }
}
