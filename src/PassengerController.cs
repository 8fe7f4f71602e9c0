using UnityEngine;

/// <summary>
/// A station passenger. Made active, it walks to the train's door; aboard (under the train's
/// passengers) it takes its seat and counts itself once; let out, it walks away from the door.
/// </summary>
public class PassengerController : MonoBehaviour
{
    public bool ActiveNow;
    public bool isInBus;
    public float walkSpeed = 2f;

    bool seated;
    bool leaving;
    Vector3 exitPoint;

    void Update()
    {
        if (isInBus && transform.parent != null)
        {
            if (!seated)
            {
                Walk(transform.parent.position);
                if (transform.position == transform.parent.position)
                {
                    seated = true;
                    BusWorking.passengerSittingCount++;
                }
            }
        }
        else if (isInBus)
        {
            if (!leaving)
            {
                leaving = true;
                Vector3 door = GameObject.FindGameObjectWithTag("door").transform.position;
                exitPoint = door + (door - transform.position).normalized * 10f;
            }
            Walk(exitPoint);
        }
        else if (ActiveNow)
        {
            Walk(GameObject.FindGameObjectWithTag("door").transform.position);
        }
    }

    void Walk(Vector3 target)
    {
        GetComponent<Animation>().Play("Move_Walk225");
        transform.position = Vector3.MoveTowards(transform.position, target, walkSpeed * Time.deltaTime);
    }
}
