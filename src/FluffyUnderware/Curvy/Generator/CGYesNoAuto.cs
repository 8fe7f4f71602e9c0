using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// An enum with three options: Yes/No/Auto
    /// </summary>
    public enum CGYesNoAuto
    {
        /// <summary>
        /// Yep
        /// </summary>
        Yes,
        /// <summary>
        /// Nope
        /// </summary>
        No,
        /// <summary>
        /// Automatic
        /// </summary>
        Auto
    }
}
