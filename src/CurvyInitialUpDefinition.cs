using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using System;
using UnityEngine;
using UnityEngine.Events;

#if UNITY_EDITOR
using UnityEditor;
using FluffyUnderware.CurvyEditor.Utils;
using FluffyUnderware.DevTools.Extensions;
#endif

/// <summary>
/// This enum defines how the initial Up-Vector is calculated for a Spline
/// </summary>
[Obsolete]
public enum CurvyInitialUpDefinition
{
    ControlPoint, MinAxis
}
