/*
 * Activates morePrisoners when a Player-tagged collider enters this trigger; nothing here hides it
 * again.
 */
using UnityEngine;

public class MorePrisoners : MonoBehaviour
{
    public GameObject morePrisoners;
    public int value;
    
    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            morePrisoners.SetActive(true);
        }
    }
}
