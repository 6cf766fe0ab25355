/*
 * Runs the car's NOS effect and spawns pickups. After a 15-second delay, a Pickup is created 80
 * units ahead every 15 seconds. StartNos doubles velocity and shows NOS for two seconds, and
 * holding z shows NOS by hand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class audios : MonoBehaviour
{
    public GameObject NOS;
    public GameObject Blurr;
    public GameObject Pickup;
    void Start()
    {
        Blurr = GameObject.FindGameObjectWithTag("MainCamera");
        NOS.gameObject.SetActive(false);
        InvokeRepeating("Pickups",15,15);

    }
    public void StartNos()
    {
        NOS.gameObject.SetActive(true);
        // Each call doubles the current velocity, so a car at 20 m/s jumps to 40.
        gameObject.GetComponent<Rigidbody>().velocity *= 2;
        StartCoroutine("StopNOS");

    }
    IEnumerator StopNOS()
    {
        yield return new WaitForSeconds(2);
        NOS.gameObject.SetActive(false);
    }
    public void Pickups()
    {
        Instantiate(Pickup, transform.localPosition + (transform.forward * 80), transform.rotation);
    }
    private void Update()
    {
        if (Input.GetKeyDown("z"))
            NOS.gameObject.SetActive(true);
         else if (Input.GetKeyUp("z"))
            NOS.gameObject.SetActive(false);
    }
}
