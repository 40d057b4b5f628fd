using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia.PlayScene.Content.Peep
{
    // A peep place (the peep house content): its collider opens the peep window and makes the peep house the current content;
    // it can't be clicked again until the window is closed, which resets the content
    public class PeepBase : MonoBehaviour
    {
        [SerializeField] public PeepUI _ui;
        [SerializeField] public PeepColliderObject _collider;

        public virtual async UniTask Enter()
        {
            _collider.Interactable = false;
            ContentManager.I.PlayContent(ContentID.PeepHouse);
            _ui.gameObject.SetActive(true);
            _ui.Init(this);
            await _ui.OpenUI();
        }

        public virtual void Exit()
        {
            _ui.gameObject.SetActive(false);
            ContentManager.I.ResetContent(ContentID.PeepHouse);
            _collider.Interactable = true;
        }
    }
}
