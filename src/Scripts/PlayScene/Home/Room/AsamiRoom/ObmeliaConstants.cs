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
            public const string AsamiBed = "AsamiRoom_AsamiBed";
            public const string AsamiPloush = "AsamiRoom_FoxPlush";
            public const string Laptop = "AsamiRoom_Laptop";
        }
    }
}
