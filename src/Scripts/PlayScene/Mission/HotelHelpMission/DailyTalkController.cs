namespace Obmelia.PlayScene.Actor
{
    // The daily talk of a character: the mini-games counted for it today
    public class DailyTalkController
    {
        public int MiniGameCount;

        public void RemoveMiniGameCount() => MiniGameCount = 0;
    }
}
