using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia
{
    // The rest of TitleSceneHandler: the screen director, the extra modes and the input wait.
    public partial class TitleSceneHandler
    {
        [Space()]
        [SerializeField] public ScreenDirector gameManager;

        [SerializeField] public JumpScriptManager jumpScriptManager;

        // Waits for a key press (anyKey) or a left click (click)
        public async UniTask WaitForInput(bool anyKey, bool click)
        {
            await UniTask.WaitUntil(() => (anyKey && Input.anyKeyDown) || ((anyKey || click) && Input.GetMouseButtonDown(0)));
        }
    }

    namespace TitleScene
    {
        public class TitleButton : AdvButton
        {
            [SerializeField] public UnityEngine.UI.Text label;
        }
    }
}
