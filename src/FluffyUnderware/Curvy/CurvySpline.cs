using System;
using UnityEngine;
using UnityEngine.Events;

namespace FluffyUnderware.Curvy
{
    #region ### Enumerations ###
    /// <summary>
    /// Heading options for connections
    /// </summary>
    public enum ConnectionHeadingEnum
    {
        Minus = -1,
        Sharp = 0,
        Plus = 1,
        Auto = 2
    }
    /// <summary>
    /// Bezier mode options
    /// </summary>
    public enum CurvyBezierModeEnum
    {
        None = 0,
        Direction = 1,
        Length = 2,
        Connections = 4
    }
    /// <summary>
    /// Curve Interpolation Mode
    /// </summary>
    public enum CurvyInterpolation
    {
        /// <summary>
        /// significantly faster flat mode
        /// </summary>
        Linear,
        /// <summary>
        /// a very fast curved interpolation mode.
        /// For curved values between Control Points, it uses <see href="https://en.wikipedia.org/wiki/Centripetal_Catmull%E2%80%93Rom_spline">centripetal Catmull-Rom</see>
        /// </summary>
        CatmullRom,
        /// <summary>
        /// a highly configurable interpolation mode.
        /// For curved values between Control Points, it uses <see href="https://en.wikipedia.org/wiki/Kochanek%E2%80%93Bartels_spline">Kochanek-Bartels Splines</see>
        /// </summary>  
        TCB,
        /// <summary>
        /// like TCB, but allows for hand-tweaking all Control Point settings
        /// </summary>
        Bezier
    }
    /// <summary>
    /// Clamping Mode
    /// </summary>
    public enum CurvyClamping
    {
        /// <summary>
        /// Clamp Mode restricts the position/TF to the 0-1 range
        /// </summary>
        Clamp,
        /// <summary>
        /// Loop makes the position/TF stay in the 0-1 range
        /// </summary>
        Loop,
        /// <summary>
        /// Like Loop but moves back and forth
        /// </summary>
        PingPong
    }
    /// <summary>
    /// Orientation vector calculation
    /// </summary>
    public enum CurvyOrientation
    {

        /// <summary>
        /// No orientation information is required
        /// </summary>
        None,
        /// <summary>
        /// Orientation information is calculated on-the-fly each time it is requested
        /// </summary>
        Dynamic,
        /// <summary>
        /// Orientation information is calculated on first request and then cached
        /// </summary>
        Static
    }
    /// <summary>
    /// Fixes Twist at the end of the curve
    /// </summary>
    public enum CurvyOrientationSwirl
    {
        /// <summary>
        /// No Correction
        /// </summary>
        None,
        /// <summary>
        /// Only Correct Twist Within a Segment (between two Control Points)
        /// </summary>
        Segment,
        /// <summary>
        /// Group Normals with equal AngularOffset
        /// </summary>
        AnchorGroup,
        /// <summary>
        /// Group Normals with equal AngularOffset according to World axis
        /// </summary>
        AnchorGroupAbs
    }

    /// <summary>
    /// Position Mode definition
    /// </summary>
    public enum CurvyPositionMode
    {
        /// <summary>
        /// position relative to spline's length (between 0-1)
        /// </summary>
        Relative,
        /// <summary>
        /// position based on world units (0-Length)
        /// </summary>
        WorldUnits
    }
    /// <summary>
    /// Flags that mark which elements of a spline gizmo should be displayed
    /// </summary>
    [Flags]
    public enum CurvySplineGizmos
    {
        /// <summary>
        /// Don't display anything
        /// </summary>
        None = 0,
        /// <summary>
        /// Display the spline
        /// </summary>
        Curve = 1 << 1,
        /// <summary>
        /// Display the cache positions
        /// </summary>
        Approximation = 1 << 2,
        /// <summary>
        /// Display tangents
        /// </summary>
        Tangents = 1 << 3,
        /// <summary>
        /// Display orientation/up vectors
        /// </summary>
        Orientation = 1 << 4,
        /// <summary>
        /// Display labels such as the spline name and length
        /// </summary>
        Labels = 1 << 5,
        /// <summary>
        /// Display user value labels
        /// </summary>
        [Obsolete("Use Metadata instead")]
        UserValues = 1 << 6,
        /// <summary>
        /// Display Metadata labels
        /// </summary>
        Metadata = UserValues,
        /// <summary>
        /// Display bounds
        /// </summary>
        Bounds = 1 << 7,
        /// <summary>
        /// Display everything
        /// </summary>
        All = 65535
    }
    /// <summary>
    /// Curvy Plane
    /// </summary>
    /// <remarks>
    /// Used in 2D splines.
    /// </remarks>
    public enum CurvyPlane
    {
        /// <summary>
        /// XY Plane
        /// </summary>
        XY,
        /// <summary>
        /// XZ Plane
        /// </summary>
        XZ,
        /// <summary>
        /// YZ Plane
        /// </summary>
        YZ

    }
    /// <summary>
    /// Defines the Update Method for a CurvySpline
    /// </summary>
    public enum CurvyUpdateMethod
    {
        /// <summary>
        /// Update on Unity's Update call
        /// </summary>
        Update,
        /// <summary>
        /// Update on Unity's LateUpdate call
        /// </summary>
        LateUpdate,
        /// <summary>
        /// Update on Unity's FixedUpdate call
        /// </summary>
        FixedUpdate
    }
    #endregion



    #region ### Metadata Interfaces & abstraction ###
    /// <summary>
    /// Metadata interface for to be interpolated data
    /// </summary>
    public interface ICurvyInterpolatableMetadata : ICurvyMetadata
    {
        /// <summary>
        /// The Value
        /// </summary>
        object Value { get; }
        /// <summary>
        /// Creates an interpolated object
        /// </summary>
        /// <param name="b">The ICurvyInterpolatableMetadata object you want to interpolate with</param>
        /// <param name="f">Interpolation value (0-1)</param>
        /// <returns>An object that holds the interpolated data</returns>
        object InterpolateObject(ICurvyMetadata b, float f);
    }
    /// <summary>
    /// Metadata interface for to be interpolated data
    /// </summary>
    /// <typeparam name="U">An object that can be used for sharing variables among metadata elements</typeparam>
    public interface ICurvyInterpolatableMetadata<U> : ICurvyInterpolatableMetadata
    {
        /// <summary>
        /// Interpolate between two values
        /// </summary>
        /// <param name="b">Metadata to interpolate with</param>
        /// <param name="f">Interpolation value (0-1)</param>
        /// <returns>The interpolated value</returns>
        U Interpolate(ICurvyMetadata b, float f);
    }


    #endregion


}
