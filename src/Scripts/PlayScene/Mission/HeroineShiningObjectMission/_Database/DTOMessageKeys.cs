namespace Obmelia.PlayScene.UI
{
    // Text keys of the mission messages
    public static class DTOMessageKeys
    {
        public static class MissionPopup
        {
            public static string MissionComplete() => "MissionPopup.MissionComplete";
        }
    }
}
