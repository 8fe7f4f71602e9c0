using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using UnityEngine;
using UnityEngine.Events;

#if UNITY_EDITOR
using FluffyUnderware.CurvyEditor;
using UnityEditor;
using FluffyUnderware.CurvyEditor.Generator;
#endif

public enum ItemEffect
{
    Pulsing, Fade, None
}
