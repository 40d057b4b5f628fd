using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    // The mini-game a kitchen tool starts: the clicked object names it, its plan plays it as a hotel chore
    public static class ToolMiniGameRunner
    {
        public static MiniGameID ID = MiniGameID.None;

        // Plays the named mini-game (vitality checked as for every chore); the name is used up. True when cleared.
        public static UniTask<bool> Run()
        {
            // ID is reset before playing, so a second Run during this one plays None unless
            // something names a game again.
            var id = ID;
            ID = MiniGameID.None;
            return Utility.CheckAndPlayMiniGame(id);
        }
    }
}
