using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// Defines what Keep Aspect mode should be used
    /// </summary>
    public enum CGKeepAspectMode
    {
        /// <summary>
        /// Off
        /// </summary>
        Off,
        /// <summary>
        /// Use U (width) for scaling V (height)
        /// </summary>
        ScaleU,
        /// <summary>
        /// Use V (height) for scaling U (width)
        /// </summary>
        ScaleV
    }
}
