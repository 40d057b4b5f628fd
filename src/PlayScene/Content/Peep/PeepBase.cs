using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Content.Peep
{
    // A peep place: opens its window on enter
    public abstract class PeepBase : MonoBehaviour
    {
        [SerializeField] public PeepUI _ui;

        public virtual async UniTask Enter()
        {
            _ui.gameObject.SetActive(true);
            _ui.Init(this);
            await _ui.OpenUI();
        }
    }
}
