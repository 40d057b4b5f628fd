namespace Obmelia.PlayScene.Hotel
{
    // The hotel's alert texts
    public static class LocalizationString
    {
        public static string Tool => LocalizeManager.LocalizeText("HOTEL_NEED_TOOL");
    }
}
