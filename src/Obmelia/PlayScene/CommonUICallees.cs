using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.CommonUI;

namespace Obmelia.PlayScene
{
    // What CommonUIManager asks of the windows of other areas; an instance member of the same name takes precedence.
    public static class CommonUICallees
    {
        /// <summary>
        /// Activated first so that OpenUI runs on an active window.
        /// </summary>
        public static void ShowUI(this ClosableUI ui)
        {
            ui.gameObject.SetActive(true);
            ui.OpenUI().Forget();
        }

        public static void HideUI(this ClosableUI ui) => ui.CloseUI().Forget();

        // The day and time texts are drawn from the play data in the current language
        public static UniTask ApplyLocalizeData(this TimeUI ui)
        {
            // The texts come out of ApplyPlayData, so redrawing applies the language.
            ui.ApplyPlayData();
            return UniTask.CompletedTask;
        }

        public static void SetActiveTimeUI(this TimeUI ui, bool isActive) => ui.gameObject.SetActive(isActive);

        // Half bodies are pictures only
        public static UniTask ApplyLocalizeData(this HalfBodyUI ui) => UniTask.CompletedTask;

        // Name of the half body shown at that position
        public static string Get(this HalfBodyUI ui, HalfBodyPosition position)
            => ui._currentHalfBodies != null && ui._currentHalfBodies.TryGetValue(position, out var state) ? state.Name : null;

        // Item texts are read again when the list is refreshed
        public static UniTask ApplyLocalizeData(this Inventory ui)
        {
            if (ui.gameObject.activeInHierarchy) ui.Refresh();
            return UniTask.CompletedTask;
        }

        // The bubble goes on the summary of that heroine
        public static void CharacterBubbleSet(this HeroineSummaryUI ui, CharacterID characterID, CharacterBubbleType type)
        {
            // The bubble goes on the manager's summary for that character when there is one,
            // otherwise on the given summary.
            var summaries = CommonUIManager.Instance?._heroineSummaryUIs;
            (summaries != null && summaries.TryGetValue(characterID, out var summary) ? summary : ui).SetEventBubble(type);
        }

        extension(RewardPopup popup)
        {
            // Showing means active and not in the Hiding state.
            public bool IsShow => popup.gameObject.activeInHierarchy && popup._state != RewardPopup.State.Hiding;
        }

        public static UniTask ShowPopup(this RewardPopup popup, RewardSlotData data) => popup.ShowPopup(new List<RewardSlotData> { data });

        /// <summary>
        /// Order matters. Init clears, OpenUI returns the last slots to the pool, and only then
        /// Init(datas) fills. Filling before opening would have the new slots returned as well.
        /// </summary>
        public static async UniTask ShowPopup(this RewardPopup popup, List<RewardSlotData> datas)
        {
            popup.gameObject.SetActive(true);
            popup.Init();
            await popup.OpenUI();       // its OpenProcess returns the last popup's slots to the pool
            popup.Init(datas);
        }

        public static void HidePopup(this RewardPopup popup) => popup.OnCloseRequest();

        // Opens the gift window and waits until it is closed (after a gift or by the close button)
        public static async UniTask<ItemID> SelectGift(this GiftUI ui, CharacterID characterID)
        {
            ui.gameObject.SetActive(true);
            ui.Init(characterID);
            ui.Refresh();   // the slots of items no longer held are hidden
            await ui.OpenUI();
            // Waits until the window is inactive, then returns whatever SelectGiftItem holds, also
            // when it was closed without a gift.
            await UniTask.WaitUntil(() => !ui.gameObject.activeInHierarchy);
            return ui.SelectGiftItem;
        }
    }
}
