// Stand-in for the Curvy spline package: a controller that moves its object along its spline by
// Speed world units a second in its Direction (1 forwards, -1 backwards), held between the ends.
using UnityEngine;

namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController : MonoBehaviour
    {
        public CurvySpline Spline;
        public float Position;
        public float Speed;
        public int Direction = 1;

        void Update()
        {
            if (Spline == null) return;
            Position = Mathf.Clamp(Position + Speed * Direction * Time.deltaTime, 0, Spline.Length);
            transform.position = Spline.InterpolateByDistance(Position, out var tangent);
            transform.rotation = Quaternion.LookRotation(tangent * Direction);
        }
    }
}
