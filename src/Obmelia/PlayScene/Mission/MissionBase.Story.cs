using System;
using Cysharp.Threading.Tasks;
using Obmelia.ProcessManager;
using R3;

namespace Obmelia.PlayScene.Mission
{
    public abstract partial class MissionBase
    {
        // flag: the mission's goal is reached; detectingFlag: the mission is watching for it
        public readonly ReactiveProperty<bool> flag = new(false);
        public readonly ReactiveProperty<bool> detectingFlag = new(false);

        readonly ProcessEvents _processEvents = new();

        public static T FindObjectOfType<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        // The mission ends: completed, rewarded, the next step may start
        public UniTask<bool> CompleteProcessInMission() => MissionManager.Instance.CompleteMission(_id);

        /// <summary>
        /// Keys are prefixed with the mission id, so two missions may use the same key without
        /// clashing.
        /// </summary>
        public void OnProcessEvent(string key, Action action) => _processEvents.Subscribe($"{_id}.{key}", action);

        /// <summary>
        /// Takes the same key that was given to OnProcessEvent.
        /// </summary>
        public void UnSubscribeOnProcessEvent(string key) => _processEvents.Unsubscribe($"{_id}.{key}");

        // The heroine the mission is played with: its own character, else the heroine of the house
        public Deliver.MissionHeroine heroine =>
            new(MissionDTO.CharacterID is CharacterID.None or CharacterID.NONE ? Deliver.MissionHeroine.HouseHeroine : MissionDTO.CharacterID);

        // The cooking safety talks play before the first cooking of the play, and are skipped after
        public async UniTask PlayCookingSkipBefore(params string[] labels)
        {
            // Marked as heard before anything plays, so a second call while the talks are still
            // playing returns at once. The mark stays even when no ScenarioManager exists.
            if (GameSystem.Instance.CookSafetyHeard) return;
            GameSystem.Instance.CookSafetyHeard = true;
            if (ScenarioManager.Instance == null) return;
            // The labels play one after another, in the order given.
            foreach (var label in labels) await ScenarioManager.Instance.StartScenario(label);
        }

        // The dish is cooked (flag), then the mission ends when the player brings it to Haruko on the beach
        public async UniTask DetectComplete()
        {
            // Only one watch runs per mission. Setting detectingFlag to false ends it at its next
            // check.
            if (detectingFlag.Value) return;
            detectingFlag.Value = true;
            // Falls back to Ratatouille when the table has no Cook_To_Haruko entry of that type.
            var dish = Deliver.MissionTable.instance.GetMission(MissionID.Cook_To_Haruko) is Deliver.Cook_To_Haruko table ? table._recipes[0].targetItemID : ItemID.Ratatouille;
            var bag = new Deliver.ItemBag();
            await UniTask.WaitUntil(() => !detectingFlag.Value || bag.Amount(dish) > 0);
            if (!detectingFlag.Value) return;
            flag.Value = true;
            UpdateSummaryData();
            // A missing SpotManager also ends this wait.
            await UniTask.WaitUntil(() => !detectingFlag.Value || SpotManager.Instance == null || SpotManager.Instance.CurrentSpot == SpotID.Beach);
            // The dish is checked again, since the bag may have changed while the player walked to
            // the beach.
            if (!detectingFlag.Value || bag.Amount(dish) <= 0) return;
            // Cleared before the awaited completion, so the watch counts as over while completion
            // runs.
            detectingFlag.Value = false;
            // Exactly one dish is taken from the bag.
            bag.Amount(dish, -1);
            await CompleteProcessInMission();
        }

        public bool HideHideObject(SpotID spotID, Deliver.HideObjectID objectID) => Deliver.MapManager.instance.map.HideHideObject(spotID, objectID);

        // The shrine is cleaned (flag), then the mission ends when the player is back home
        public async UniTask DetectCleanComplete()
        {
            if (detectingFlag.Value) return;
            detectingFlag.Value = true;
            await UniTask.WaitUntil(() => !detectingFlag.Value || DataRepositoryManager.Instance.GetShrineCleaningData().CleanCompleted);
            if (!detectingFlag.Value) return;
            flag.Value = true;
            UpdateSummaryData();
            // A missing SpotManager also ends this wait.
            await UniTask.WaitUntil(() => !detectingFlag.Value || SpotManager.Instance == null || SpotManager.Instance.CurrentSpot == SpotID.Home);
            if (!detectingFlag.Value) return;
            detectingFlag.Value = false;
            await CompleteProcessInMission();
        }
    }
}
