// Stand-in for the MouseOrbitImproved camera script: while enabled it keeps its camera distance
// behind its target. There is no mouse here, so it does not orbit.
using UnityEngine;

public class MouseOrbitImproved : MonoBehaviour
{
    public Transform target;
    public float distance = 5;

    void Update()
    {
        if (target != null) transform.position = target.position - transform.forward * distance;
    }
}
