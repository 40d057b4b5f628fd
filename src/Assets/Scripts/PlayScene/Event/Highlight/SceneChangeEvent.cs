using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // The scene has changed once the fade is over
    public class SceneChangeEvent : TransitionEvent
    {
        public Action _OnComplete;

        public override async UniTask Run(ScreenTransition transition)
        {
            await UniTask.WaitUntil(() => transition.FadeEnded);
            _OnComplete?.Invoke();
        }
    }
}
