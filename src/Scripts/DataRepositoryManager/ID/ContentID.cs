/*
 * Wraps a play content's number in a value type whose equality, hashing and == all go by that
 * number, and whose ToString names known numbers from a table.
 */
using System;

namespace Obmelia.PlayScene
{
    // A play content's ID; kept as a number in the play data (ContentManager builds it with new ContentID(n)).
    public readonly struct ContentID : IEquatable<ContentID>
    {
        /// <summary>
        /// Indexed by Value, so each name's position must match the number its constant below is
        /// built with.
        /// </summary>
        public static readonly string[] Names = { "Null", "Arcade", "Cafe", "PeepHouse", "SealGacha", "Select_Adventure", "Select_Bubble", "Stage" };

        /// <summary>
        /// default(ContentID) also holds 0, so it compares equal to Null.
        /// </summary>
        public static readonly ContentID Null = new(0);
        public static readonly ContentID Arcade = new(1);
        public static readonly ContentID Cafe = new(2);
        public static readonly ContentID PeepHouse = new(3);
        public static readonly ContentID SealGacha = new(4);
        public static readonly ContentID Select_Adventure = new(5);
        public static readonly ContentID Select_Bubble = new(6);
        public static readonly ContentID Stage = new(7);

        public readonly int Value;

        public ContentID(int value) => Value = value;

        public bool Equals(ContentID other) => Value == other.Value;
        public override bool Equals(object obj) => obj is ContentID other && Equals(other);
        public override int GetHashCode() => Value;
        /// <summary>
        /// Example: new ContentID(3) prints PeepHouse, while 9 or -1 falls outside the eight names
        /// and prints as "9" or "-1".
        /// </summary>
        public override string ToString() => Value >= 0 && Value < Names.Length ? Names[Value] : Value.ToString();

        public static bool operator ==(ContentID a, ContentID b) => a.Value == b.Value;
        public static bool operator !=(ContentID a, ContentID b) => a.Value != b.Value;
    }
}
