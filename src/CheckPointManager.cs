using UnityEngine;

public class CheckPointManager : MonoBehaviour {

    public GameObject[] checkPoints;
    int counter = 1;

    public void NextCheckPoint()
    {
        // counter starts at 1, so the first call activates checkPoints[2] and enables the collider
        // on checkPoints[1]. Past the end of the array there is nothing left to show or arm.
        counter++;
        if (counter < checkPoints.Length)
            checkPoints[counter].SetActive(true);
        if (counter <= checkPoints.Length)
            checkPoints[counter - 1].GetComponent<BoxCollider>().enabled = true;
    }

}
