using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// Definition for U and V
    /// </summary>
    public enum CGUVEnum
    {
        U, V
    }
}
