/*
 * Constant strings for Asami's room: its display name and the cut-scene labels of its three
 * objects, grouped in nested classes.
 */
namespace Obmelia.PlayScene.Home.AsamiRoom
{
    // Names shown for Asami's room and the cut-scene labels of its objects.
    public static class ObmeliaConstants
    {
        public static class Room
        {
            public const string AsamiRoom = "Asami's Room";
        }

        public static class Cutscene
        {
            /// <summary>
            /// These three hold no double underscore, so CutSceneTools looks each one up whole as
            /// its key.
            /// </summary>
            public const string AsamiBed = "AsamiRoom_AsamiBed";
            public const string AsamiPloush = "AsamiRoom_FoxPlush";
            public const string Laptop = "AsamiRoom_Laptop";
            /// <summary>
            /// CutSceneTools cuts a label at its first double underscore, so all three bed times
            /// share the key AsamiBed and start the same bed mini-game.
            /// </summary>
            public const string AsamiBed__Morning_01 = "AsamiBed__Morning_01", AsamiBed__Afternoon_01 = "AsamiBed__Afternoon_01", AsamiBed__Evening_01 = "AsamiBed__Evening_01";
            public const string AsamiPloush__Morning_01 = "AsamiPloush__Morning_01", AsamiPloush__Afternoon_01 = "AsamiPloush__Afternoon_01", AsamiPloush__Evening_01 = "AsamiPloush__Evening_01";
            public const string Laptop__Morning_01 = "Laptop__Morning_01", Laptop__Afternoon_01 = "Laptop__Afternoon_01", Laptop__Evening_01 = "Laptop__Evening_01";
        }
    }
}
