/*
 * Init binds each slot button to its index and the close button to CloseUI; OpenUI relabels every
 * slot from SaveManager before the panel appears, and a click on a filled slot stores its index in
 * PlayManager.LoadSlotID before switching to the main scene.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia
{
    // The title's load screen: one button per save slot; a slot that holds data starts the play scene from it.
    public class LoadUI : ClosableUI, IInitializable, ILocalizable
    {
        [SerializeField] public GameObject _mainPanel;
        [SerializeField] public Text _titleText;
        [SerializeField] public List<AdvButton> _slotButtons = new();
        [SerializeField] public List<Text> _slotTexts = new();
        [SerializeField] public AdvButton _closeButton;

        public void Init()
        {
            _mainPanel.SetActive(false);
            for (int i = 0; i < _slotButtons.Count; i++)
            {
                // Copies the index, because the loop variable is shared by all iterations and
                // every listener would otherwise see its final value.
                int slotID = i;
                _slotButtons[i].OnClick.AddListener(() => OnSlotClick(slotID));
            }
            _closeButton.OnClick.AddListener(() => CloseUI().Forget());
        }

        public async UniTask ApplyLocalizeData()
        {
            _titleText.text = LocalizeManager.LocalizeText("Txt_Loadgame");
            await UniTask.CompletedTask;
        }

        public override async UniTask OpenUI()
        {
            for (int i = 0; i < _slotTexts.Count; i++)
            {
                var slot = SaveManager.GetSaveSlotData(i);
                // Labels count from 1: slot 0 reads "1. ---" when empty, or "1." followed by the
                // save's name and time when it holds data.
                _slotTexts[i].text = slot == null ? $"{i + 1}. ---" : $"{i + 1}. {slot.Name} {slot.SaveTime:yyyy/MM/dd HH:mm}";
            }
            _mainPanel.SetActive(true);
            await UniTask.CompletedTask;
        }

        public override async UniTask CloseUI()
        {
            _mainPanel.SetActive(false);
            await UniTask.CompletedTask;
        }

        public void OnSlotClick(int slotID)
        {
            // An empty slot does nothing, so the scene change never starts without save data.
            if (SaveManager.GetSaveSlotData(slotID) == null) return;
            PlayManager.LoadSlotID = slotID;
            SceneChangerContainer.Instance.ChangeScene(Constants.SceneIndex.MAIN_SCENE).Forget();
        }
    }
}
