namespace Obmelia.PlayScene.Event
{
    // Where a heroine's half-body picture is kept
    public static class CharacterSpotView
    {
        public static string HalfBodyAddress(CharacterID characterID) => $"Assets/StandImage/{characterID.GetIMname()}_IM/{characterID.GetIMname()}_IM_Simple.png";
    }
}
