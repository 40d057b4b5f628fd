using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Mission;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.CommonUI
{
    public static class MissionUtils
    {
        // A mission of the list: started and not yet done, and not a hidden story step (a done one keeps its tab, marked done
        // by MissionTabItem.UpdateBG)
        public static bool IsStandardMission(MissionDTO dto) =>
            dto != null && (dto.State is MissionState.Activated or MissionState.Running or MissionState.Doing)
            && !(MissionManager.Instance.GetMission(dto.ID) is INoShowInMissionUI);
    }

    public static class MissionObserver
    {
        // The mission list follows the saved mission states: a mission that starts gets its tab
        public static void Subscribe(MissionUI ui, Action<(MissionID, MissionState)> onChanged)
        {
            MissionManager.Instance.UpdateMissionKeyAction += change =>
            {
                ui.AddTab(change.missionID);
                onChanged(change);
            };
        }
    }

    // The looping highlight of the mission button (shown while a mission changed and was not looked at)
    public class HighlightSkeletonGraphic : MonoBehaviour
    {
        public bool IsLooping { get; private set; }
        public void StopLoop() => IsLooping = false;
        public void TryPlayLoop() => IsLooping = CommonUIManager.Instance != null && CommonUIManager.Instance._missionUI != null && CommonUIManager.Instance._missionUI.UpdatedMissionIDs.Count > 0;
    }

    // Data handed to a window opened by type
    public class UISharedData
    {
        public object Data;
        public static UISharedData Create(object data) => new() { Data = data };
    }

    public static class MissionUIExtensions
    {
        // Opens the window of the type under the same canvas, if the scene has one
        public static void ShowUI(this GameObject from, UIType type, UISharedData data)
        {
            var ui = from.transform.root.GetComponentsInChildren<ClosableUI>(true).FirstOrDefault(c => c.name == type.ToString());
            if (ui != null) ui.ShowUI();
        }

        public static void OpenMissionContentUI(this UIManager manager, MissionID missionID)
        {
            // the open mission window shows the mission
            var ui = UnityEngine.Object.FindObjectsByType<MissionUI>(FindObjectsInactive.Exclude, FindObjectsSortMode.None).FirstOrDefault()
                     ?? (CommonUIManager.Instance != null ? CommonUIManager.Instance._missionUI : null);
            ui?.ShowInfo(missionID);
        }
    }

    public partial class MissionUI
    {
        // The close request of the window (dim area, close button): the bottom bar that hid itself when it opened this
        // window comes back (its mission button's highlight is looked up there), the list forgets its updates, the window hides
        public void RequestClose()
        {
            CommonUIManager.Instance._bottomButtonUI.Show();
            OnCloseRequest();
            CloseUI().ContinueWith(OnHidingComplete).Forget();
        }

        // Adds the tab of a mission that joined the list after Init
        public void AddTab(MissionID missionID)
        {
            if (ActiveTabItems.Any(it => it._data.MissionID == missionID)) return;
            if (!DataManager.Mission.Data.TryGetValue(missionID, out var dto) || !MissionUtils.IsStandardMission(dto)) return;
            _updatedMissionIDs ??= new List<MissionID>();
            if (!_updatedMissionIDs.Contains(missionID)) _updatedMissionIDs.Add(missionID);

            MissionTabItem tabItem = TabItemPool.Get();
            tabItem._data = new MissionTabData(DataManager.Mission.TableDict[missionID].Icon, missionID);
            tabItem.Init(tabItem._data);
            tabItem.Init(this);
            tabItem.UpdateBG();
            tabItem.transform.SetParent(_tabItemParent, false);
            ActiveTabItems.Add(tabItem);
        }
    }

    public partial class MissionConditionItem
    {
        public string _text;

        public void SetText(string text)
        {
            _text = text;
            foreach (var label in _texts) Localize.SetTextAsync(label, text).Forget();
        }

        // The texts again in the current language
        public void SetText(MissionID missionID) => SetText(_text);

        public void SetIcon(MissionConditionKind kind)
        {
            _normalPanel.SetActive(kind != MissionConditionKind.Done);
            _donePanel.SetActive(kind == MissionConditionKind.Done);
        }
    }
}

namespace Obmelia.PlayScene.CommonUI.Mission
{
    // The mission panels read their summaries here
    public static class MissionViewer
    {
        public static readonly Viewer MissionManager = new();
        public static readonly Viewer TreasureManager = new();

        public class Viewer
        {
            public MissionSummaryData GetSummaryData(MissionID missionID) => global::Obmelia.PlayScene.MissionManager.Instance.GetSummaryData(missionID);
        }
    }

    // The icon a mission type shows; the half body can copy its posture
    public class MissionTypeIcon : MonoBehaviour
    {
        public RectTransform _rectTransform;
    }

    public static class MissionTypeExtensions
    {
        static readonly Dictionary<MissionType, MissionTypeIcon> Icons = new();

        public static MissionTypeIcon GetIconPrefab(this MissionType type)
        {
            if (!Icons.TryGetValue(type, out var icon) || icon == null)
            {
                icon = Icons[type] = new GameObject($"{type}Icon", typeof(RectTransform)).AddComponent<MissionTypeIcon>();
                icon._rectTransform = icon.GetComponent<RectTransform>();
            }
            return icon;
        }
    }
}
