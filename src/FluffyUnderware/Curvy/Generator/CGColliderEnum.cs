using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// Defines the collider shape
    /// </summary>
    public enum CGColliderEnum
    {
        /// <summary>
        /// No collider
        /// </summary>
        None, 
        /// <summary>
        /// Mesh collider
        /// </summary>
        Mesh, 
        /// <summary>
        /// Box collider
        /// </summary>
        Box, 
        /// <summary>
        /// Sphere collider
        /// </summary>
        Sphere
    }
}
