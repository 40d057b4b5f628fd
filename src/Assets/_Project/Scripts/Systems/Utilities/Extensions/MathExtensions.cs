/*
 * Adds floor and ceiling helpers for float and double through System.Math. Also adds Vector3
 * helpers that multiply all components, or just one axis, by the matching component of a second
 * vector.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public static class MathExtensions
{
    /// <summary>
    /// The float is widened to double and cast back, e.g. 2.7f gives 2f and -2.3f gives -3f.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public static float FloorBinary(this float value) => (float)System.Math.Floor(value);
    [MethodImpl(MethodImplOptions.NoInlining)] public static double FloorBinary(this double value) => System.Math.Floor(value);
    [MethodImpl(MethodImplOptions.NoInlining)] public static float CeilBinary(this float value) => (float)System.Math.Ceiling(value);
    [MethodImpl(MethodImplOptions.NoInlining)] public static double CeilBinary(this double value) => System.Math.Ceiling(value);

    #region VectorExtensions
    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector3 SignMultiply(this Vector3 valueVector3, Vector3 signVector3) => new Vector3(valueVector3.x * signVector3.x, valueVector3.y * signVector3.y, valueVector3.z * signVector3.z);
    /// <summary>
    /// Only x is scaled, e.g. (2, 3, 4) with (-1, 5, 5) gives (-2, 3, 4).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector3 SignXMultiply(this Vector3 valueVector3, Vector3 signVector3) => new Vector3(valueVector3.x * signVector3.x, valueVector3.y, valueVector3.z);
    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector3 SignYMultiply(this Vector3 valueVector3, Vector3 signVector3) => new Vector3(valueVector3.x, valueVector3.y * signVector3.y, valueVector3.z);
    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector3 SignZMultiply(this Vector3 valueVector3, Vector3 signVector3) => new Vector3(valueVector3.x, valueVector3.y, valueVector3.z * signVector3.z);
    #endregion
}
