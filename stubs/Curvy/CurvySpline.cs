// Stand-in for the Curvy spline package (FluffyUnderware.Curvy): a track as straight pieces through
// its child points in order, with its length and the point and heading at a distance along it.
using System.Linq;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public interface ICurvyMetadata { }

    public class CurvySpline : MonoBehaviour
    {
        Vector3[] Points => Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i).position).ToArray();

        public float Length
        {
            get
            {
                var p = Points;
                float length = 0;
                for (int i = 1; i < p.Length; i++) length += Vector3.Distance(p[i - 1], p[i]);
                return length;
            }
        }

        // The point at that distance along the track, and the track's heading there.
        public Vector3 InterpolateByDistance(float distance, out Vector3 tangent)
        {
            var p = Points;
            for (int i = 1; i < p.Length; i++)
            {
                float piece = Vector3.Distance(p[i - 1], p[i]);
                tangent = (p[i] - p[i - 1]).normalized;
                if (distance <= piece || i == p.Length - 1) return p[i - 1] + tangent * Mathf.Clamp(distance, 0, piece);
                distance -= piece;
            }
            tangent = Vector3.forward;
            return p.Length > 0 ? p[0] : transform.position;
        }
    }
}
