using Cysharp.Threading.Tasks;

namespace Obmelia.GameSystem
{
    // The filter laid over the screen between the scene and the UI
    [System.Serializable]
    public class FilterCanvas
    {
        public bool IsActive = true;

        public void Activate() => IsActive = true;

        public void Inactivate() => IsActive = false;

        public async UniTask ActivateAsync()
        {
            IsActive = true;
            await UniTask.NextFrame();
        }

        // Taken down once the frame is drawn
        public async UniTask DestroyAsync()
        {
            await UniTask.NextFrame();
            IsActive = false;
        }
    }
}
