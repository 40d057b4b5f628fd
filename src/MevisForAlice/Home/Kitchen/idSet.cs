/*
 * Nested static classes spell out the key's path, and the constant's text repeats that same path.
 */
namespace Obmelia.PlayScene.Home.Kitchen
{
    // Keys of the play settings (GameManager.TodayData.Settings).
    public static class idSet
    {
        public static class setting
        {
            public static class housework
            {
                public static class kitchen
                {
                    /// <summary>
                    /// KitchenPlayData seeds this key with 0 in each day's settings.
                    /// </summary>
                    public const string movableObject = "setting.housework.kitchen.movableObject";
                }
            }
        }
    }
}
