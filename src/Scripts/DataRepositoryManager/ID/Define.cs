/*
 * Gathers shared constants in one static class with nested enums, so callers write Define.Scene or
 * Define.ShowTimeFast.
 */
namespace Obmelia.PlayScene
{
    // Scene names, spot types and tuning constants.
    public static class Define
    {
        public enum Scene { MainScene, ShowerScene, ToiletScene }

        public enum SpotType { ShrineBlacksmithOfferingBox, ShrineMessyMainCleaning }

        public const float ShowTimeFast = 0.5f;
        public const float SoundVolume = 1f;
        public const string TapSound = "TapSound";
    }
}
