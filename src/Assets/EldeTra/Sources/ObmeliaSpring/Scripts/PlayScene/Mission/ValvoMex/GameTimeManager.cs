namespace Obmelia.GameTime
{
    // The game clock's season view (the calendar of ValvoMex.PlayScene.TimeManager)
    public class GameTimeManager
    {
        public static readonly GameTimeManager instance = new();

        public ValvoMex.PlayScene.TimeManager time => ValvoMex.PlayScene.TimeManager.instance;
    }
}
