// Stand-in for the Simple Waypoint System package (SWS): splineMove walks its object through its
// waypoints at speed until Stop; navMove changes the speed of its NavMeshAgent.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];
        public float speed = 2;
        int next;
        bool stopped;

        void Update()
        {
            if (stopped || next >= waypoints.Length) return;
            transform.position = Vector3.MoveTowards(transform.position, waypoints[next].position, speed * Time.deltaTime);
            if (transform.position == waypoints[next].position) next++;
        }

        public void Stop() => stopped = true;
    }

    public class navMove : MonoBehaviour
    {
        public void ChangeSpeed(float value) => GetComponent<NavMeshAgent>().speed = value;
    }
}
