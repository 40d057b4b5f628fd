using R3;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // Whether the player may walk: not while a mission scene plays
    public class MoveController
    {
        public readonly ReactiveProperty<bool> CanMove = new(true);
    }
}
