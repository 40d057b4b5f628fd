/*
 * Each property fetches its localized line by passing its own property name as the key.
 * CallerMemberName fills L's parameter at the call site, so EventSA3 looks up the key "EventSA3".
 * The two gallery constants are the names of EventID members, so renaming a member changes the
 * string.
 */
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene.Event
{
    // The lines of Asami's home stories (nap: EventSA, search: EventSE), from the localize table by their names; the
    // gallery names of the two stories
    public static class Texts
    {
        /// <summary>
        /// nameof gives the member's name as a constant string, so the value follows the enum
        /// member's name, not its number.
        /// </summary>
        public const string GalleryAsamiNap = nameof(EventID.EventAsamiNap);
        public const string GalleryAsamiSearch = nameof(EventID.EventAsamiSearch);

        /// <summary>
        /// The key defaults to the calling member's name; an explicitly passed key takes its place.
        /// </summary>
        static string L([CallerMemberName] string key = null) => LocalizeManager.LocalizeText(key);

        /// <summary>
        /// Renaming any of these properties changes the key it looks up, so the localize table's
        /// key must change with it.
        /// </summary>
        public static string ClickHereToSearchEnly => L();
        /// <summary>
        /// Nothing is cached: each read calls the lookup again, so a language change shows on the
        /// next read.
        /// </summary>
        public static string EventSA0 => L();
        public static string EventSA1 => L();
        public static string EventSA2 => L();
        public static string EventSA3 => L();
        public static string EventSA3Tags => L();
        public static string EventSA4 => L();
        public static string EventSA4Tags => L();
        public static string EventSA5 => L();
        public static string EventSA5_1 => L();
        public static string EventSA6 => L();
        public static string EventSA7 => L();
        public static string EventSA8 => L();
        public static string EventSA9 => L();
        public static string EventSA10 => L();
        public static string EventSA11 => L();
        public static string EventSA12 => L();
        public static string EventSA12Tags => L();
        public static string EventSA13 => L();
        public static string EventSA14 => L();
        public static string EventSA15 => L();
        public static string EventSA16 => L();
        public static string EventSA17 => L();
        public static string EventSA18 => L();
        public static string EventSA18Tags => L();
        public static string EventSE0 => L();
        public static string EventSE1 => L();
        public static string EventSE2 => L();
        public static string EventSE3 => L();
        public static string EventSE4 => L();
        public static string EventSE5 => L();
        public static string EventSE6 => L();
        public static string EventSE7 => L();
        public static string EventSE8 => L();
        public static string EventSE9 => L();
        public static string EventSE10 => L();
        public static string EventSE11 => L();
        public static string EventSE12 => L();
        public static string EventSE13 => L();
        public static string EventSE14 => L();
        public static string EventSE15 => L();
    }
}
