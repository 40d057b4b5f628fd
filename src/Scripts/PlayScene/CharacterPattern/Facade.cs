using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.CharacterPattern
{
    // Sound effects a pattern plays by clip name
    public static class Facade
    {
        public static UniTask AddSe(string clipName)
        {
            SoundManager.Instance.PlaySFX(clipName);
            return UniTask.CompletedTask;
        }
    }
}
