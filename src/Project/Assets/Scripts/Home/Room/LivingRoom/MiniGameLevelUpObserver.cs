/*
 * Names the channel that SubjectChannels republishes each cleared mini-game's id on.
 */
namespace Obmelia.PlayScene.Home.LivingRoom
{
    public static class MiniGameLevelUpObserver
    {
        public const string MessageName = "MiniGameLevelUp";
    }
}
