namespace Obmelia.PlayScene.Home.LivingRoom
{
    // Kind marker of a mini-game channel (MiniGameSubject's type argument).
    public sealed class GA_MINI_GAME_Content { }
}
