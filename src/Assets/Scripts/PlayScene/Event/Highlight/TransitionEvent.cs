using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // A step of a screen change
    public abstract class TransitionEvent
    {
        public abstract UniTask Run(ScreenTransition transition);
    }
}
