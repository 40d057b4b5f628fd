using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Common;

namespace Obmelia.PlayScene
{
    // Missions made of steps taken with the people of the spots, named by string keys (the rabbit hunt's hints on the beach,
    // Haruko's request). A step's progress is kept in its mission's save data: 0 not asked, 1 taken on, 2 done.
    public partial class MissionManager
    {
        public static readonly Dictionary<string, (MissionID Mission, int Step)> MissionSteps = new()
        {
            { "FindRabbit_b_fond1", (MissionID.Mio_Find_Rabbit_2, 1) },
            { "FindRabbit_b_fond2", (MissionID.Mio_Find_Rabbit_2, 2) },
            { "FindRabbit_b_fond3", (MissionID.Mio_Find_Rabbit_2, 3) },
            { "FindRabbit_b_rock", (MissionID.Mio_Find_Rabbit_2, 4) },
            { "Beach_haruko", (MissionID.Treasure_Meet_Haruko, 1) },
        };

        // Missions that end once all their steps are done, with the event that plays then (the rabbit is found)
        public static readonly Dictionary<MissionID, EventID> StepGoalEvents = new()
        {
            { MissionID.Mio_Find_Rabbit_2, EventID.Mission_Mio_Find_Rabbit_3 },
        };

        public static MissionStepBook Data { get; } = new();

        // The step the last mission popup offered, taken on by MissionInvoke
        public static string OfferedStep;

        public static int GetStepProgress(MissionID missionID, int step) =>
            DataRepositoryManager.Instance.GetMissionData(missionID)?.Datas.GetValueOrDefault(-step) ?? 0;

        public static void SetStepProgress(MissionID missionID, int step, int progress)
        {
            var dto = DataRepositoryManager.Instance.GetMissionData(missionID);
            if (dto == null) return;
            dto.Datas[-step] = progress;
            DataRepositoryManager.Instance.UpdateMissionData(dto);
            if (StepGoalEvents.ContainsKey(missionID) && IsRunning(missionID) &&
                MissionSteps.Values.Where(s => s.Mission == missionID).All(s => GetStepProgress(missionID, s.Step) >= 2))
                Instance.FinishSteps(missionID).Forget();
        }

        public async UniTask FinishSteps(MissionID missionID)
        {
            var events = EventManager.Instance;
            var eventID = StepGoalEvents[missionID];
            if (events != null)
            {
                await events.PlayEvent(eventID);
                // a scene event that ends without completing itself is completed by the mission
                events.ActivateEvent();
                if (events.GetState(eventID) != EventState.Complete) await events.CompleteEvent(eventID);
            }
            await CompleteMission(missionID);
        }

        public static ReadOnlyMissionDTO FindMissionData(MissionID missionID, int relatedSubjectID) => ReadOnlyMissionContainer.Get(missionID, relatedSubjectID);

        // The popup that offers a step: its text is the step's key in the localize table
        public static ViewTween ShowMissionPopup(bool isStart, string messageType, out MissionDTO missionData)
        {
            missionData = Data.Find(messageType);
            if (isStart) OfferedStep = messageType;
            CommonUIManager.Instance?.ShowNotice(LocalizeManager.LocalizeText($"Mission.{messageType}"));
            return new ViewTween(UniTask.Delay(System.TimeSpan.FromSeconds(1)));
        }

        // The player takes on the offered step of the mission
        public static void MissionInvoke(MissionID missionID)
        {
            if (OfferedStep == null || !MissionSteps.TryGetValue(OfferedStep, out var step) || step.Mission != missionID) return;
            OfferedStep = null;
            if (GetStepProgress(missionID, step.Step) == 0) SetStepProgress(missionID, step.Step, 1);
        }

        // A yes/no popup (the two answers in the interaction menu); WaitSelect tells whether yes was picked
        public static SelectablePopup ShowSelectableReadyPopup(string messageKey, out SelectablePopup popup, string yes, string no)
        {
            popup = new SelectablePopup(messageKey, yes, no);
            return popup;
        }

        public class SelectablePopup
        {
            public readonly string Message, Yes, No;
            public bool? Selected;
            public SelectablePopup(string message, string yes, string no) => (Message, Yes, No) = (message, yes, no);

            public UniTask PlayTask()
            {
                if (CommonUIManager.Instance == null) { Selected = false; return UniTask.CompletedTask; }
                CommonUIManager.Instance.ShowNotice(LocalizeManager.LocalizeText(Message));
                CommonUIManager.Instance.StartInteraction(new List<InteractionUIData>
                {
                    new(Yes, () => Selected = true), new(No, () => Selected = false),
                }).ContinueWith(() => Selected ??= false).Forget();
                // the choice belongs to its place: a sector change ends it unanswered (CommonUIManager.EndInteraction)
                var spots = SpotManager.Instance;
                var at = (spots.CurrentSpot, spots.CurrentSector);
                UniTask.WaitUntil(() => Selected.HasValue || (spots.CurrentSpot, spots.CurrentSector) != at).ContinueWith(() => { if (!Selected.HasValue) CommonUIManager.Instance.EndInteraction(); }).Forget();
                return UniTask.CompletedTask;
            }

            public async UniTask<bool> WaitSelect()
            {
                await UniTask.WaitUntil(() => Selected.HasValue);
                return Selected.Value;
            }
        }
    }

    // The mission part of the save as the spots' people read it: the steps of the missions taken on so far
    public class MissionStepBook
    {
        public MissionStepBook MissionData => this;

        public MissionDTO[] MissionInProgresses => MissionManager.MissionSteps.Keys.Select(Find).Where(dto => dto != null).ToArray();

        public MissionDTO Find(string messageType)
        {
            if (!MissionManager.MissionSteps.TryGetValue(messageType, out var step) || MissionManager.GetState(step.Mission) == MissionState.None) return null;
            return new MissionDTO(step.Mission) { MessageType = messageType, _relatedSubjectId = step.Step };
        }
    }
}

namespace Obmelia
{
    public partial class MissionDTO
    {
        // set on the steps of a mission (MissionManager.MissionSteps)
        [Newtonsoft.Json.JsonIgnore] public string MessageType;

        [Newtonsoft.Json.JsonIgnore] public int Progress => global::Obmelia.PlayScene.MissionManager.GetStepProgress(id, _relatedSubjectId);

        [Newtonsoft.Json.JsonIgnore] public bool IsCleared => Progress >= 2;

        [Newtonsoft.Json.JsonIgnore] public bool IsCompleted => IsCleared || global::Obmelia.PlayScene.MissionManager.Instance.HasFinished(id);

        // A step's clear is its progress; false for a whole mission
        public bool SetStepCleared(bool cleared)
        {
            if (MessageType == null) return false;
            global::Obmelia.PlayScene.MissionManager.SetStepProgress(id, _relatedSubjectId, cleared ? 2 : 1);
            return true;
        }
    }
}
