using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Shrine;
using Obmelia.PlayScene.Shrine.MessyMainSector;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.UI.Shrine
{
    // The close-up of the messy shrine: a click on a piece still lying cleans it
    public class UIShrineCleaning : ClosableUI, IInitializable, ISubscriber
    {
        [SerializeField] public ShrineCleaning _cleaning;
        [SerializeField] public Button[] _trashButtons;
        [SerializeField] public Button _closeButton;

        public void Init()
        {
            for (int i = 0; i < _trashButtons.Length; i++)
            {
                int id = i;
                _trashButtons[i].onClick.AddListener(() => _cleaning.Clean(id).Forget());
            }
            _closeButton.onClick.AddListener(() => CloseUI().Forget());
        }

        // one cleaning close-up at a time (the observable is static: a reloaded scene's UI takes the place of the old one)
        public void SubscribeObserver()
        {
            ShrineCleaning.OnDoCleaning.Unsubscribe(nameof(UIShrineCleaning));
            ShrineCleaning.OnDoCleaning.Subscribe(new Observer { _name = nameof(UIShrineCleaning), _action = ShowLyingTrash });
        }

        public void ShowLyingTrash()
        {
            var lying = gpm.PlayData.GameData.ShrineCleaningDTO.ShrineTrashIDs;
            for (int i = 0; i < _trashButtons.Length; i++) _trashButtons[i].gameObject.SetActive(lying.Contains(i));
        }

        public override UniTask OpenUI()
        {
            ShowLyingTrash();
            gameObject.SetActive(true);
            return UniTask.CompletedTask;
        }

        public override UniTask CloseUI()
        {
            gameObject.SetActive(false);
            return UniTask.CompletedTask;
        }
    }
}
