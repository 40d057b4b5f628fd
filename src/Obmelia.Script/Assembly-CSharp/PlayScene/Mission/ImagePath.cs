namespace Obmelia.PlayScene.Dialogue
{
    // Half-body picture keys (character@emotion) of the mission panels
    public static class ImagePath
    {
        public const string ASAMI_HALFBODY_294_347 = "Asami@ms_294_347";
        public const string ASAMI_HALFBODY_370_404 = "Asami@ms_370_404";
    }
}
