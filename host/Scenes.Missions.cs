/*
 * Builds the play scene's mission and event objects under parts.Root: an EventManager holding the
 * scene events, a MissionHandler, and a mission window and reward popup placed on parts.Canvas.
 * The window and popup are given to the CommonUIManager found under the root, but only for fields
 * it has not set yet. Templates for tabs, condition rows and reward slots sit under inactive pool
 * objects. Finally the event manager, the three content panels, the window and the handler are
 * appended to parts.Manager._managers, in that order.
 */
using System.Collections.Generic;
using Obmelia.PlayScene;
using Obmelia.PlayScene.CommonUI;
using Obmelia.PlayScene.CommonUI.Mission;
using Obmelia.PlayScene.Event;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // The missions (mission handler, mission window opened by the bottom bar's mission button, reward popup) and the event driver
    // with the scene events of the play scene. The windows are handed to CommonUIManager (_missionUI / _rewardPopup).
    public static partial class Scenes
    {
        static partial void BuildMissionsAndEvents(PlayParts parts)
        {
            var events = Add<EventManager>(parts.Root.transform, "EventManager");
            events.EventParent = Go(parts.Root.transform, "Events").transform;
            // Both collections start empty here. The SceneEvent calls below place events under
            // EventParent but do not add them to _events or _activateEvents.
            events._events = new Dictionary<EventID, MonoBehaviourEventBase>();
            events._activateEvents = new List<EventID>();
            SceneEvent<TakaneLivingRoomTVStart>(events.EventParent, EventID.Mission_Takane_LivingRoomTV_Start);
            SceneEvent<TakaneLivingRoomTVEnd>(events.EventParent, EventID.Mission_Takane_LivingRoomTV_End);
            SceneEvent<TakaneMackerelRiceStart>(events.EventParent, EventID.TakaneNeedMackerelRiceMission_Start);
            SceneEvent<TakaneMackerelRiceEnd>(events.EventParent, EventID.TakaneNeedMackerelRiceMission_End);
            // The squid porridge event is kept in a variable so it can get a LivingRoom object
            // holding CoughMio and SmileMio.
            var squid = SceneEvent<MioSquidPorridgeStart>(events.EventParent, EventID.Mission_Mio_SquidPorridge_Start);
            squid._eventLivingRoom = Go(squid.transform, "LivingRoom");
            squid._coughMio = Go(squid._eventLivingRoom.transform, "CoughMio");
            squid._smileMio = Go(squid._eventLivingRoom.transform, "SmileMio");
            // LivingRoom is switched off at build time, so its two Mio objects stay hidden until
            // something activates it.
            squid._eventLivingRoom.SetActive(false);

            var missions = Add<MissionHandler>(parts.Root.transform, "MissionHandler");
            var missionUI = MissionUI(parts.Canvas);
            var rewardPopup = RewardPopup(parts.Canvas);

            // Passing true makes the search include inactive objects. The result can still be
            // null, so both uses below are guarded.
            var common = parts.Root.GetComponentInChildren<CommonUIManager>(true);
            if (common != null)
            {
                // These fields are filled only when empty, so a window or popup that is already
                // assigned stays in place and the new one is left unused.
                if (common._missionUI == null) common._missionUI = missionUI;
                if (common._rewardPopup == null) common._rewardPopup = rewardPopup;
            }
            // the bottom bar's mission button opens the window; its highlight loops while a mission changed unseen
            if (common != null) Add<HighlightSkeletonGraphic>(common._bottomButtonUI._missionButton.transform, "Highlight");
            // If the shared CommonUIManager owns this popup, closing goes through its
            // HideRewardPopup. If there is no instance, or it holds another popup, the popup hides
            // itself.
            rewardPopup._closeButton.OnClick.AddListener(() =>
            {
                if (CommonUIManager.Instance != null && CommonUIManager.Instance._rewardPopup == rewardPopup) CommonUIManager.Instance.HideRewardPopup();
                else rewardPopup.HidePopup();
            });

            // Appends to the manager list rather than replacing it. The content panels come before
            // missionUI and the handler comes last.
            parts.Manager._managers.AddRange(new MonoBehaviour[]
                { events, missionUI._contentPanel, missionUI._heroineContentPanel, missionUI._treasureContentPanel, missionUI, missions });
        }

        /// <summary>
        /// Names the event object after id.ToString() and stamps the same id on it. It returns the
        /// typed component so callers such as the squid event can add children.
        /// </summary>
        static T SceneEvent<T>(Transform parent, EventID id) where T : MonoBehaviourEventBase
        {
            var ev = Add<T>(parent, id.ToString());
            ev.EventID = id;
            return ev;
        }

        // The mission window: tabs on the left, the panel of the selected mission (conditions, rewards) on the right
        static MissionUI MissionUI(Transform canvas)
        {
            var ui = Add<MissionUI>(canvas, "MissionUI");
            // The window starts inactive and is opened from the bottom bar's mission button.
            ui.gameObject.SetActive(false);
            ui._mainPanel = Go(ui.transform, "Panel");
            // The CanvasGroup sits on the inner Panel, not on the window root, so it affects only
            // the panel and not the Dim button.
            ui._canvasGroup = ui._mainPanel.AddComponent<CanvasGroup>();
            var panel = ui._mainPanel.transform;
            ui._dimImageButton = Add<Button>(ui.transform, "Dim");
            // Clicking the dim backdrop calls RequestClose instead of deactivating the window
            // directly.
            ui._dimImageButton.onClick.AddListener(ui.RequestClose);
            ui._tabPanel = Go(panel, "Tabs");
            ui._tabItemParent = ui._tabPanel.transform;
            ui._tabItemPoolParent = Go(ui.transform, "TabPool").transform;
            // The tab pool is inactive, so the tab template built under it is never shown.
            ui._tabItemPoolParent.gameObject.SetActive(false);
            ui._tabItemPrefab = TabItem(ui._tabItemPoolParent);
            ui._emptyPanel = Go(panel, "Empty");
            ui._noMissionText = Label(ui._emptyPanel.transform, "Text", "");
            ui._updatedMissionIDs = new List<MissionID>();
            ui._contentPanel = ContentPanel<ContentPanel>(panel, "Content");
            ui._heroineContentPanel = ContentPanel<ContentPanel>(panel, "HeroineContent");
            ui._treasureContentPanel = ContentPanel<TreasureContentPanel>(panel, "TreasureContent");
            return ui;
        }

        static MissionTabItem TabItem(Transform parent)
        {
            var tab = Add<MissionTabItem>(parent, "TabPrefab");
            tab._button = tab.gameObject.AddComponent<Button>();
            tab._selectImage = Add<Image>(tab.transform, "Select");
            tab._bgImage = Add<Image>(tab.transform, "BG");
            tab._iconImage = Add<Image>(tab.transform, "Icon");
            tab._badgeImage = Add<Image>(tab.transform, "Badge");
            // These sprites are created with only a name and no texture.
            tab._normalBGSprite = new Sprite { name = "TabNormal" };
            tab._heroineBGSprite = new Sprite { name = "TabHeroine" };
            return tab;
        }

        // ContentPanel and TreasureContentPanel hold the same parts
        static T ContentPanel<T>(Transform parent, string name) where T : MonoBehaviour
        {
            // Both panel types get the same object tree here. Only the field assignment in the
            // switch below differs by type.
            var panel = Add<T>(parent, name);
            var t = panel.transform;
            var pool = Go(t, "Pool").transform;
            pool.gameObject.SetActive(false);
            var nameText = Label(t, "Name", "");
            var conditions = Go(t, "Conditions").transform;
            // The condition template and the reward slot template share the single inactive Pool
            // object.
            var condition = Add<MissionConditionItem>(pool, "ConditionPrefab");
            condition._normalPanel = Go(condition.transform, "Normal");
            // The Done label text is fixed as "Done", while the condition Text label starts empty.
            condition._donePanel = Label(condition.transform, "Done", "Done").gameObject; // the done mark
            condition._texts = new[] { Label(condition.transform, "Text", "") };
            var rewardPanel = Go(t, "Rewards");
            var rewardText = Label(rewardPanel.transform, "Title", "Reward");
            var slot = RewardSlot(pool);
            // The switch matches the runtime type. If T is neither panel type, the objects are
            // still built but no fields are assigned. The two cases are listed separately because
            // they are different types.
            switch (panel)
            {
                case ContentPanel p:
                    (p._nameText, p._conditionItemParent, p._conditionItemPoolParent, p._conditionItemPrefab) = (nameText, conditions, pool, condition);
                    (p._rewardPanel, p._rewardText, p._rewardSlotParent, p._rewardSlotPoolParent, p._rewardSlotPrefab) = (rewardPanel, rewardText, rewardPanel.transform, pool, slot);
                    // Only the plain ContentPanel gets a HalfBody parent. TreasureContentPanel has
                    // none.
                    p._halfBodyParent = Go(t, "HalfBody").transform;
                    break;
                case TreasureContentPanel p:
                    (p._nameText, p._conditionItemParent, p._conditionItemPoolParent, p._conditionItemPrefab) = (nameText, conditions, pool, condition);
                    (p._rewardPanel, p._rewardText, p._rewardSlotParent, p._rewardSlotPoolParent, p._rewardSlotPrefab) = (rewardPanel, rewardText, rewardPanel.transform, pool, slot);
                    break;
            }
            return panel;
        }

        static RewardSlot RewardSlot(Transform parent)
        {
            var slot = Add<RewardSlot>(parent, "RewardSlotPrefab");
            slot._image = Add<Image>(slot.transform, "Image");
            slot._amountText = Label(slot.transform, "Amount", "");
            return slot;
        }

        static RewardPopup RewardPopup(Transform canvas)
        {
            var popup = Add<RewardPopup>(canvas, "RewardPopup");
            popup.gameObject.SetActive(false);
            // Unlike the mission window, the popup puts its CanvasGroup on the root object.
            popup._canvasGroup = popup.gameObject.AddComponent<CanvasGroup>();
            popup._mainPanel = Go(popup.transform, "Panel");
            popup._contentPanel = Go(popup._mainPanel.transform, "Content");
            popup._titleText = Label(popup._contentPanel.transform, "Title", "");
            popup._slotParent = Go(popup._contentPanel.transform, "Slots").transform;
            // The slot pool is a child of the popup root, not of Content, and is inactive so the
            // slot template stays hidden.
            popup._slotPoolParent = Go(popup.transform, "Pool").transform;
            popup._slotPoolParent.gameObject.SetActive(false);
            popup._slotPrefab = RewardSlot(popup._slotPoolParent);
            popup._closeButton = Add<AdvButton>(popup._contentPanel.transform, "Close");
            // The close button starts interactable. Its click handler is attached in
            // BuildMissionsAndEvents.
            popup._closeButton._interactable = true;
            popup._closeButtonText = Label(popup._closeButton.transform, "Label", "");
            // The show clip is a named AudioClip with no sample data.
            popup._showAudioClip = new AudioClip { name = "RewardShow" };
            return popup;
        }
    }
}
