namespace Constants.Gimmick
{
    // Asami provoking the player to play
    public class AsamiProvokeEventGimmick : EventGimmick { }
}
