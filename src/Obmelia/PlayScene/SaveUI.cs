/*
 * ShowUI sets up the slot listeners once, then opens the window and redraws every slot from the
 * save data. Clicking a slot saves into it and redraws only that slot. Closing hides the panel and
 * then the whole object.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // Save window: one slot button per save slot (index = slot ID); clicking a slot saves into it
    public class SaveUI : ClosableUI, IInitializable, ILocalizable
    {
        [SerializeField] public GameObject _mainPanel;
        [SerializeField] public List<LoadSlot> _slots = new();
        [SerializeField] public Button _closeButton;

        public bool _isInit;

        public void Init()
        {
            // The guard keeps repeated ShowUI calls from adding a second listener to each slot.
            if (_isInit) return;
            _isInit = true;

            for (int i = 0; i < _slots.Count; i++)
            {
                // The index is copied so each listener keeps its own value instead of the loop's
                // last one.
                int slotID = i;
                _slots[i].OnClick.AddListener(() => SaveToSlot(slotID));
            }
            _closeButton?.onClick.AddListener(OnCloseRequest);
        }

        public void ShowUI()
        {
            Init();
            OpenUI().Forget();
        }

        public void HideUI() => CloseUI().Forget();

        public bool SaveToSlot(int slotID)
        {
            bool saved = SaveManager.Save(slotID);
            // The current save slot changes only when the save succeeds.
            if (saved) GameManager.Instance.SaveSlotID = slotID;
            if (saved) RefreshSlot(slotID);
            return saved;
        }

        /// <summary>
        /// slotID must be a valid index into _slots, otherwise the list throws.
        /// </summary>
        public void RefreshSlot(int slotID) => _slots[slotID].Init(SaveManager.GetSaveSlotData(slotID));

        public override UniTask OpenUI()
        {
            gameObject.SetActive(true);
            _mainPanel?.SetActive(true);
            for (int i = 0; i < _slots.Count; i++) RefreshSlot(i);
            return UniTask.CompletedTask;
        }

        public override UniTask CloseUI()
        {
            _mainPanel?.SetActive(false);
            gameObject.SetActive(false);
            return UniTask.CompletedTask;
        }

        public override void OnCloseRequest() => HideUI();

        // Slot texts come from the save data, shown again in the current language
        public UniTask ApplyLocalizeData()
        {
            // A hidden window skips the redraw, because OpenUI redraws all slots anyway.
            if (gameObject.activeInHierarchy)
                for (int i = 0; i < _slots.Count; i++) RefreshSlot(i);
            return UniTask.CompletedTask;
        }
    }
}
