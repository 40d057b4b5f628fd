/*
 * Provides component-wise min, max, clamp, random and range checks for Vector2 and Vector3.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public static class VectorExtensions
{
    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector2 Min(Vector2 a, Vector2 b) => new Vector2(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y));
    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector2 Max(Vector2 a, Vector2 b) => new Vector2(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y));
    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));

    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector2 Clamp(this Vector2 vector2, Vector2 min, Vector2 max) => new Vector2(Mathf.Clamp(vector2.x, min.x, max.x), Mathf.Clamp(vector2.y, min.y, max.y));
    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector3 Clamp(this Vector3 vector3, Vector3 min, Vector3 max) => new Vector3(Mathf.Clamp(vector3.x, min.x, max.x), Mathf.Clamp(vector3.y, min.y, max.y), Mathf.Clamp(vector3.z, min.z, max.z));

    /// <summary>
    /// Each axis draws an integer from floor(min) to floor(max) inclusive and clamps it into [min,
    /// max], so values are whole numbers except at the clamped ends. E.g. x from 0.5 to 3.2 draws 0
    /// to 3, and 0 becomes 0.5, giving 0.5, 1, 2 or 3. Draws use RandomExtensions' shared
    /// generator.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector2 Random(Vector2 min, Vector2 max) => new Vector2(Mathf.Clamp(RandomExtensions._random.Next(Mathf.FloorToInt(min.x), Mathf.FloorToInt(max.x) + 1), min.x, max.x), Mathf.Clamp(RandomExtensions._random.Next(Mathf.FloorToInt(min.y), Mathf.FloorToInt(max.y) + 1), min.y, max.y));
    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector3 Random(Vector3 min, Vector3 max) => new Vector3(Mathf.Clamp(RandomExtensions._random.Next(Mathf.FloorToInt(min.x), Mathf.FloorToInt(max.x) + 1), min.x, max.x), Mathf.Clamp(RandomExtensions._random.Next(Mathf.FloorToInt(min.y), Mathf.FloorToInt(max.y) + 1), min.y, max.y), Mathf.Clamp(RandomExtensions._random.Next(Mathf.FloorToInt(min.z), Mathf.FloorToInt(max.z) + 1), min.z, max.z));

    /// <summary>
    /// Rect.Contains counts the min edge but not the max edge. So (1, 1) with min (0, 0) and max
    /// (1, 1) is false here, but true for the Vector3 check below, which includes both edges.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public static bool IsInRange(this Vector2 vector, Vector2 min, Vector2 max) { return new Rect(min, max - min).Contains(vector); }
    [MethodImpl(MethodImplOptions.NoInlining)] public static bool IsInRange(this Vector3 vector, Vector3 min, Vector3 max) { 
        return min.x <= vector.x && vector.x <= max.x && min.y <= vector.y && vector.y <= max.y && min.z <= vector.z && vector.z <= max.z; }
}
