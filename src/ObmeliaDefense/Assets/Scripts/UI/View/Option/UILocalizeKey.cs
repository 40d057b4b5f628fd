/*
 * These string constants name localization entries by prefix: Ui.Option keys label the option
 * window and its choice values, and Ui.Gallery keys serve the gallery. Each value must match a key
 * in the localization data exactly.
 */
namespace Obmelia
{
    // Localize keys of the option and gallery windows
    public static class UILocalizeKey
    {
        public const string OptionLanguage = "Ui.Option.Language.Text";
        public const string OptionScreenMode = "Ui.Option.ScreenMode.Text";
        public const string OptionMosaic = "Ui.Option.Mosaic.Text";
        public const string OptionApply = "Ui.Option.Apply.Text";
        public const string ScreenModeFullscreeen = "Ui.Option.ScreenMode.Fullscreen";
        public const string ScreenModeWindow = "Ui.Option.ScreenMode.Window";
        public const string SoundTypeBgm = "Ui.Option.Sound.Bgm";
        public const string SoundTypeSE = "Ui.Option.Sound.SE";
        public const string SoundTypeVoice = "Ui.Option.Sound.Voice";
        /// <summary>
        /// These are the On and Off labels for the mosaic choice that OptionMosaic titles.
        /// </summary>
        public const string MosaicOn = "Ui.Option.Mosaic.On";
        public const string MosaicOff = "Ui.Option.Mosaic.Off";
        public const string GalleryTitle = "Ui.Gallery.Title";
    }
}
