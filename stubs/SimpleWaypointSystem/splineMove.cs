// Stand-in for Simple Waypoint System (SWS): splineMove keeps the speed it is given; no path is followed.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public float speed = 1;
        public void ChangeSpeed(float value) { speed = value; }
    }
}
