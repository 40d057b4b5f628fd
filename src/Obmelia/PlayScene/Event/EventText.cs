namespace Obmelia.PlayScene.Event
{
    // The events' fixed words (the events name it Text), localized by their ID
    public static class EventText
    {
        /// <summary>
        /// The enum member's name is the localization key, so renaming a TextID member changes
        /// which text is looked up.
        /// </summary>
        public static string Format(TextID textID) => LocalizeManager.LocalizeText(textID.ToString());
    }
}
