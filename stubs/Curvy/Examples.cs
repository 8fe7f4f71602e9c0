// Stand-in for the Curvy spline package's example scripts: TrainManager hands its Speed to every
// SplineController of the train below it; ChaseCam keeps its camera at MoveTo, facing LookAt.
using UnityEngine;
using FluffyUnderware.Curvy.Controllers;

namespace FluffyUnderware.Curvy.Examples
{
    public class TrainManager : MonoBehaviour
    {
        float speed;
        public float Speed
        {
            get => speed;
            set
            {
                speed = value;
                foreach (var controller in GetComponentsInChildren<SplineController>()) controller.Speed = value;
            }
        }
    }

    public class ChaseCam : MonoBehaviour
    {
        public Transform LookAt;
        public Transform MoveTo;
        public Transform RollTo;

        void Update()
        {
            if (MoveTo != null) transform.position = MoveTo.position;
            if (LookAt != null && LookAt.position != transform.position) transform.rotation = Quaternion.LookRotation(LookAt.position - transform.position);
        }
    }
}
