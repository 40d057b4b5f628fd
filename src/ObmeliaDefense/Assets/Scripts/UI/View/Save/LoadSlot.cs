/*
 * Shows one save slot's summary on a button. With no data only the empty panel is shown. Otherwise
 * the content panel shows the slot number, name, day, gold and save time, and each text is written
 * only if it is assigned.
 */
using Obmelia;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia
{
    // ロードスロット
    public class LoadSlot : AdvButton, IInitializable<SaveSlotData>
    {
        [UnityEngine.SerializeField]
        public UnityEngine.GameObject _autoSavePanel; // オートセーブ項目
        [UnityEngine.SerializeField]
        public UnityEngine.GameObject _emptyPanel; // データが無いときに表示するパネル
        [UnityEngine.SerializeField]
        [UnityEngine.Space]
        public UnityEngine.GameObject _contentPanel; // データが有るときに表示するパネル
        [UnityEngine.SerializeField]
        public UnityEngine.UI.Text _slotIndexText; // スロット番号のテキスト
        [UnityEngine.SerializeField]
        public UnityEngine.UI.Text _nameText; // 称号のテキスト
        [UnityEngine.SerializeField]
        public UnityEngine.UI.Text _dayText; // 日にちのテキスト
        [UnityEngine.SerializeField]
        public UnityEngine.UI.Text _haveGoldText; // 所持金のテキスト
        [UnityEngine.SerializeField]
        public UnityEngine.UI.Text _savedTimeText; // 保存された時間のテキスト
        [UnityEngine.SerializeField]
        [UnityEngine.Space]
        public SoundPlayerBase _soundPlayer; // サウンドプレイヤー

        // 初期化
        public void Init(SaveSlotData data)
        {
            bool hasData = data != null;
            if (_emptyPanel != null) _emptyPanel.SetActive(!hasData);
            if (_contentPanel != null) _contentPanel.SetActive(hasData);
            // With no data the texts are left unchanged, and they stay hidden inside the content
            // panel.
            if (!hasData) return;

            // Slot IDs count from 0, so SlotID 0 shows as "1".
            if (_slotIndexText != null) _slotIndexText.text = $"{data.SlotID + 1}";
            if (_nameText != null) _nameText.text = data.Name;
            if (_dayText != null) _dayText.text = $"Day {data.Day}";
            // The n0 format uses the current culture's group separators and no decimals, so 12345
            // shows as "12,345" where the separator is a comma.
            if (_haveGoldText != null) _haveGoldText.text = $"{data.Gold:n0}";
            // The time uses a 24-hour clock, so a save at 3:05 pm shows 15:05 after the date.
            if (_savedTimeText != null) _savedTimeText.text = $"{data.SaveTime:yyyy/MM/dd HH:mm}";
        }
    }
}
