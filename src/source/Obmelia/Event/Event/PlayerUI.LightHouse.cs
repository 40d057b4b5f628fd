using Cysharp.Threading.Tasks;
using UnityEngine.UI;

namespace GPM.PlayScene.Event
{
    public partial class PlayerUI
    {
        // The patrol (torch) icon beside the name
        public Image PatrolIcon;

        // The card shown at once, its opening skipped
        public UniTask SkipEvent()
        {
            gameObject.SetActive(true);
            return UniTask.CompletedTask;
        }
    }
}
