using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Common
{
    // Game analytics: named entries that record events (kept in memory, printed to the log)
    public static class AnalyticsManager
    {
        /// <summary>
        /// An entry keeps every recorded event in memory for as long as the static table lives.
        /// </summary>
        public class Entry
        {
            public readonly string Name;
            public readonly List<Dictionary<string, string>> Events = new();
            public Entry(string name) => Name = name;

            public void RecordEvent(Dictionary<string, string> data)
            {
                // The dictionary is stored as given, so later changes to it show in Events.
                Events.Add(data);
                // A dictionary joins as its pairs, e.g. "[Analytics] Beach: [id, 3], [count, 1]".
                UnityEngine.Debug.Log($"[Analytics] {Name}: {string.Join(", ", data)}");
            }
        }

        public static readonly Dictionary<string, Entry> Entries = new();

        /// <summary>
        /// The first call for a name creates its entry; later calls share it.
        /// </summary>
        public static Entry AssetEntry(string name) => Entries.TryGetValue(name, out var entry) ? entry : Entries[name] = new Entry(name);
    }

    // A mission as its start popup reads it
    public class ReadOnlyMissionDTO
    {
        public MissionID _subjectType;
        public string _missionName;
        public int _finishRequirement;
    }

    public static class ReadOnlyMissionContainer
    {
        public static ReadOnlyMissionDTO Get(MissionID missionID, int relatedSubjectID)
        {
            // Without mission data, the name falls back to the enum name. The related subject ID
            // is carried as the finish requirement.
            var data = DataRepositoryManager.Instance.GetMissionData(missionID);
            return new ReadOnlyMissionDTO
            {
                _subjectType = missionID,
                _missionName = data?._missionName ?? missionID.ToString(),
                _finishRequirement = relatedSubjectID,
            };
        }
    }

    // A line of an NPC script, removed from the screen once read
    public class ScriptDialog
    {
        public readonly string Key;
        public bool IsObjectRemoved { get; set; }
        public ScriptDialog(string key) => Key = key;
        /// <summary>
        /// Completes when Show ends. Show's finally sets the flag even if the dialogue fails, so
        /// waiters are still released.
        /// </summary>
        public UniTask WaitPassDialog() => UniTask.WaitUntil(() => IsObjectRemoved);
    }

    // Shows NPC script lines (text keys of the localize table) in the dialogue window
    public class ScriptViewController
    {
        public static ScriptViewController Instance { get; } = new();

        public ScriptDialog Talk(string key) => new(key);

        // Starts showing the view; a dialog is removed when the player has read it
        public UniTask<T> Showing<T>(T view)
        {
            // Returns at once, without waiting for the reading. Views other than ScriptDialog are
            // returned and nothing is shown.
            if (view is ScriptDialog dialog) Show(dialog).Forget();
            return UniTask.FromResult(view);
        }

        static async UniTaskVoid Show(ScriptDialog dialog)
        {
            // The speaker name is left empty, and the key is localized only when shown.
            try { await CommonUIManager.Instance.StartDialogue(new DialogueData("", LocalizeManager.LocalizeText(dialog.Key))); }
            finally { dialog.IsObjectRemoved = true; }
        }
    }

    // A running view effect (message, reward burst) that can be awaited
    public class ViewTween
    {
        public readonly UniTask Task;
        public ViewTween(UniTask task) => Task = task;
        public UniTask PlayTask() => Task;
        public UniTask Awaiter() => Task;
    }

    // The yellow message over the player's action view
    public static class PlayerActionViewTextPanel
    {
        public static ViewTween ShowYellowMessage(string message)
        {
            CommonUIManager.Instance?.ShowNotice(message);
            // The awaitable ends after 1.5 s, while the notice stays for ShowNotice's default 2 s.
            // Without a manager, only the delay runs.
            return new ViewTween(UniTask.Delay(System.TimeSpan.FromSeconds(1.5)));
        }
    }

    // The reward burst over the whole screen: the items are announced one after the other
    public static class EffectCanvas
    {
        public static ViewTween GetRewardEffectWholeScreen<T>(List<T> items)
        {
            // Items are listed by their ToString, separated by ", ".
            CommonUIManager.Instance?.ShowNotice(string.Join(", ", items));
            return new ViewTween(UniTask.Delay(System.TimeSpan.FromSeconds(1.5)));
        }
    }

    // The beach trash of one cleaning level and how many cleanings each level allows
    [System.Serializable]
    public class BeachLevelTrash
    {
        /// <summary>
        /// Counts per level. With a count of 2, trash can come back while CleanCount is 0 or 1.
        /// </summary>
        public int[] _clearCounts = { 1, 2, 3 };
        /// <summary>
        /// Empty rather than null, so a level without trash needs no check.
        /// </summary>
        public Beach.MainSector.BeachTrash[] _trashes = new Beach.MainSector.BeachTrash[0];
    }
}

namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BeachTrash : UnityEngine.EventSystems.IPointerClickHandler
    {
        // its place in the cleaning order
        public int Depth => _hideCleanCount;

        // it can come back while today's cleanings are under the level's count and it is not shown
        public bool CanShow(int clearCount) => _cleaning != null && _cleaning.CleanCount < clearCount && !gameObject.activeSelf;

        // picking up a piece of trash is a cleaning of the beach
        public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) => _cleaning.Clean().Forget();
    }
}
