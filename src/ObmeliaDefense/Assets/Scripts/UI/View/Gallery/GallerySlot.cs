/*
 * Shows one gallery scene as a slot. Base Init stores the scene data first. The slot then shows
 * its open or locked panel and lets its button be clicked only when the scene is open. It also
 * writes the scene title into the open panel's text.
 */
using System;
using Obmelia;
using UnityEngine.UI;
using Utage;

namespace Obmelia
{
    // 立ち絵ギャラリーから見るときの項目
    public class GallerySlot : UtageUguiSceneGalleryItem
    {
        [UnityEngine.SerializeField]
        public UnityEngine.GameObject _openPanel; // 見ることができる状態のときに表示するパネル
        [UnityEngine.SerializeField]
        public UnityEngine.GameObject _lockPanel; // 見ることができない状態のときに表示するパネル

        // 初期化
        public override void Init(AdvSceneGallerySettingData data, Action<UtageUguiSceneGalleryItem> ButtonClickedEvent, AdvSystemSaveData saveData)
        {
            // Base Init runs first because IsOpen reads Data, and every line below depends on
            // IsOpen.
            base.Init(data, ButtonClickedEvent, saveData);
            if (_openPanel != null) _openPanel.SetActive(IsOpen);
            if (_lockPanel != null) _lockPanel.SetActive(!IsOpen);

            if (!TryGetComponent(out Button button)) button = gameObject.AddComponent<Button>();
            button.interactable = IsOpen;
            // Slots are reused each time the gallery opens, so old handlers are cleared before the
            // one handler is added again.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => this.ButtonClickedEvent?.Invoke(this));
            // Takes the first Text under the open panel, inactive ones included, as the title.
            var title = _openPanel != null ? _openPanel.GetComponentInChildren<Text>(true) : null;
            if (title != null) title.text = data.Title;
        }

        // A gallery scene can be watched once it has been unlocked (ScenarioManager.EnableGalleryScene)
        public bool IsOpen => Data != null && Data.Enabled;
    }
}
