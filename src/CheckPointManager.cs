using UnityEngine;

public class CheckPointManager : MonoBehaviour {

    public GameObject[] checkPoints;
    int counter = 1;

    public void NextCheckPoint()
    {
        // counter starts at 1, so the first call activates checkPoints[2] and enables the collider
        // on checkPoints[1].
        counter++;
        checkPoints[counter].SetActive(true);
        checkPoints[counter - 1].GetComponent<BoxCollider>().enabled = true;
    }

}
