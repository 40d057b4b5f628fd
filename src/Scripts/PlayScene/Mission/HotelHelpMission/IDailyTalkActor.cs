namespace Obmelia.PlayScene.Actor
{
    // A character with a daily talk that counts the mini-games done for it
    public interface IDailyTalkActor
    {
        /// <summary>
        /// Getter only, so callers cannot swap an actor's controller.
        /// </summary>
        DailyTalkController DailyTalkController { get; }
    }
}
