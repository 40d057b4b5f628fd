using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // The camera's event box: entering it holds the camera on the event (it stops following), leaving it lets it follow again
    public class ProCamera2DInitLimitBox
    {
        public const int TransitionMilliseconds = 300;
        public static readonly ProCamera2DInitLimitBox Default = new();

        public bool IsEntered { get; private set; }

        public async UniTask TransitionEnterToAsync()
        {
            // Set before the wait, so IsEntered is already true during the 300 ms transition.
            IsEntered = true;
            CameraController.Instance?.CancelFollowHorizontal();
            CameraController.Instance?.CancelFollowVertical();
            await UniTask.Delay(TransitionMilliseconds);
        }

        public async UniTask TransitionExitAsync()
        {
            // The flag clears only after following resumes, the mirror of entering.
            await UniTask.Delay(TransitionMilliseconds);
            CameraController.Instance?.SetFollowHorizontal();
            CameraController.Instance?.SetFollowVertical();
            IsEntered = false;
        }
    }
}
