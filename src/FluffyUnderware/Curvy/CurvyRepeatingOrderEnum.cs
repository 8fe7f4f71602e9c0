using System;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Defines how the repeating pattern is processed
    /// </summary>
    public enum CurvyRepeatingOrderEnum
    {
        /// <summary>
        /// Randomly choose source mesh
        /// </summary>
        Random,
        /// <summary>
        /// Repeat source mesh in row
        /// </summary>
        Row
    }
}
