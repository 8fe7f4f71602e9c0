using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// Defines where the reference position should be.
    /// </summary>
    public enum CGReferenceMode
    {
        /// <summary>
        /// Position is provided by the source module
        /// </summary>
        Source,
        /// <summary>
        /// Position is defined by the target module
        /// </summary>
        Self
    }
}
