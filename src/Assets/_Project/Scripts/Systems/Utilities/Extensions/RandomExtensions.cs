/*
 * Picks random items from lists, arrays, enum values or set bits, all through one shared
 * System.Random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

public static class RandomExtensions
{
    public static Random _random = new Random();
    [MethodImpl(MethodImplOptions.NoInlining)] public static T Random<T>(this List<T> src) { return src[_random.Next(src.Count)]; }
    [MethodImpl(MethodImplOptions.NoInlining)] public static T Random<T>(this T[] src) { return src[_random.Next(src.Length)]; }
    [MethodImpl(MethodImplOptions.NoInlining)] public static T Random<T>() where T : Enum => ((T[])Enum.GetValues(typeof(T))).Random();
    /// <summary>
    /// Returns one set bit of src at random, e.g. 6 (binary 110) gives 2 or 4; zero gives zero.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public static int RandomBit(this int src) => (src == default) ? default : Convert.ToString(src, 2).Reverse().Select((s, i) => (s, i)).Where(tuple => tuple.s == '1').Select(tuple => 1 << tuple.i).ToArray().Random();
}
