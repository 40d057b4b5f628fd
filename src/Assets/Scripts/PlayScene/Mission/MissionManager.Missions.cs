using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.CommonUI;
using Obmelia.PlayScene.Mission;
using SheetNames;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // The mission classes by ID and the steps they go through: activate -> play (running) -> complete -> reward
    public partial class MissionManager
    {
        // The shrine treasure story: each step starts when the one before it ends. Treasure_Talk_About_Obmelia_Shrine is
        // the first step under another name (TreasureStart.cs:26 plays its talk too), so the talk plays once
        public static readonly MissionID[] TreasureChain =
        {
            MissionID.Treasure_Start, MissionID.Treasure_Meet_Haruko,
            MissionID.Treasure_Fix_Ema, MissionID.Treasure_Noti_End_1,
        };

        // Story steps that wait for the player (items to bring) before they end
        public static readonly MissionID[] StepsWithGoal = { MissionID.Treasure_Fix_Ema };

        // Missions their spot starts, not the time: the hotel lobby activates the hotel help (HotelLobby.RefreshDaily, on
        // entering the lobby and each new day); the daily help plays when the player talks to the staff (HotelHelpStaff),
        // whose lines its talks are (HotelDailyHelpMission.StartTalk)
        public static readonly MissionID[] SpotMissions = { MissionID.Hotel_Help, MissionID.Hotel_Daily_Help };
        /// <summary>
        /// Activated missions that the first loop of TimelyProcess does not play; they wait for
        /// their talk.
        /// </summary>
        public static readonly MissionID[] TalkMissions = { MissionID.Hotel_Daily_Help };

        /// <summary>
        /// One factory per ID, so each manager builds its own mission objects. An ID missing here
        /// has no mission, and GetMission returns null for it.
        /// </summary>
        static readonly Dictionary<MissionID, Func<MissionBase>> Classes = new()
        {
            { MissionID.Treasure_Start, () => new TreasureStart() },
            { MissionID.Treasure_Talk_About_Obmelia_Shrine, () => new TreasureTalkAboutObmeliaShrine() },
            { MissionID.Treasure_Meet_Haruko, () => new TreasureMeetHaruko() },
            { MissionID.Treasure_Fix_Ema, () => new TreasureFixEma() },
            { MissionID.Treasure_Noti_End_1, () => new TreasureNotiEnd1() },
            { MissionID.Asami_Clam_Chowder, () => new AsamiClamChowderMission() },
            { MissionID.Mio_Find_Rabbit_1, () => new Mission.MioFindRabbit1Mission.MioFindRabbit1Mission() },
            { MissionID.Mio_Find_Rabbit_2, () => new MioFindRabbit2Mission() },
            { MissionID.Asami_Galaxy_Star, () => new AsamiGalaxyStarMission() },
            { MissionID.Asami_Borrow_Money, () => new AsamiBorrowMoneyMission() },
            { MissionID.Asami_Danmaku_Game, () => new AsamiDanmakuGameMission() },
            { MissionID.Mio_Kitchen_Bug, () => new MioKitchenBugMission { MiniGameID = MiniGameID.Spider } },
            { MissionID.Mio_Squid_Porridge, () => new MioSquidPorridgeMission() },
            { MissionID.Mio_Rabbit_Food, () => new MioRabbitFoodMission() },
            { MissionID.LightHouseCleaning, () => new LightHouseCleaningMission() },
            { MissionID.Takane_Fish_Bowl, () => new TakaneFishBowlMission() },
            { MissionID.Takane_LivingRoom_TV, () => new TakaneLivingRoomTVMission() },
            { MissionID.Takane_Mackerel_Rice, () => new TakaneNeedMackerelRiceMission() },
            { MissionID.Julia_Start, () => new JuilaStart() },
            { MissionID.Julia_Introduce, () => new JuilaIntroduce() },
            // the hotel pays its help in gold: the reward slot's picture is the clear card's gold (as the daily help's gold slot)
            { MissionID.Hotel_Help, () => new Mission.HotelHelpMission.HotelHelpMission { MiniGameID1 = MiniGameID.HotelLobby_Carrier, MiniGameID2 = MiniGameID.HotelKitchen_DishWasher,
                _summaryData = new MissionSummaryData($"Mission.{MissionID.Hotel_Help}") { medalOrHeroineIcon = Resources.Load<Sprite>("Images/ClearCard/GoldImage") } } },
            { MissionID.Hotel_Daily_Help, () => new Mission.HotelDailyMission.HotelDailyHelpMission() },
        };

        Dictionary<MissionID, IMission> _missions;

        // Missions whose panel goal line was built here from HasFinished (rebuilt on each view)
        readonly HashSet<MissionID> _builtGoalMissions = new();

        /// <summary>
        /// Built on first read. Each mission gets its ID and its summary before any caller can see
        /// it.
        /// </summary>
        public IReadOnlyDictionary<MissionID, IMission> Missions => _missions ??= Classes.ToDictionary(p => p.Key, p =>
        {
            var mission = p.Value();
            mission.Init(p.Key);
            mission.EnsureSummary();
            return (IMission)mission;
        });

        /// <summary>
        /// A new list on every call. Missions not derived from MissionBase are left out.
        /// </summary>
        public static List<MissionBase> MissionCollection => Instance.Missions.Values.OfType<MissionBase>().ToList();

        public IMission GetMission(MissionID missionID) => Missions.TryGetValue(missionID, out var mission) ? mission : null;

        public bool ActivateMission(MissionID missionID)
        {
            var mission = GetMission(missionID);
            // a daily mission (IDailyProcess) rewarded on an earlier day opens again
            bool again = mission is IDailyProcess && GetState(missionID) == MissionState.Rewarded && GetMissionDTO(missionID).CompleteDay < TimeManager.Instance.CurrentDay;
            // Only a mission still at None, or a daily one reopening, can activate. If Activate
            // refuses, the state stays as it was.
            if (mission == null || (GetState(missionID) != MissionState.None && !again)) return false;
            if (!mission.Activate()) return false;
            SetMissionState(missionID, MissionState.Activated);
            CommonUIManager.Instance?.SetActiveMissionBadge(true);
            return true;
        }

        /// <summary>
        /// The results are dropped; IDs that cannot activate are skipped.
        /// </summary>
        public void ActivateMission(params MissionID[] missionIDs) { foreach (var id in missionIDs) ActivateMission(id); }

        public async UniTask PlayMission(MissionID missionID)
        {
            var mission = GetMission(missionID);
            // A mission plays only from Activated, Running or Doing. It becomes Running before the
            // play is awaited.
            if (mission == null || !IsRunning(missionID)) return;
            SetMissionState(missionID, MissionState.Running);
            await mission.Play();
            // a story step without a goal of its own ends with its scene, as does a mission whose play marked it completed
            if ((mission is ITreasureMission && !StepsWithGoal.Contains(missionID)) || mission is MissionBase { IsCompleted: true })
                await CompleteMission(missionID);
        }

        public static bool IsRunning(MissionID missionID) => GetState(missionID) is MissionState.Activated or MissionState.Running or MissionState.Doing;

        // Completes a running mission whose goal is met, hands out its rewards and starts the next story step
        public async UniTask<bool> CompleteMission(MissionID missionID)
        {
            var mission = GetMission(missionID);
            if (mission == null || !IsRunning(missionID)) return false;
            // A refused completion leaves the mission running, and no rewards are shown.
            if (!await mission.Complete()) return false;

            // Completed is set before the popup is awaited. A second call during the popup finds
            // the mission not running and returns false.
            SetMissionState(missionID, MissionState.Completed);
            // Null rewards count as none, and then no popup appears.
            var rewards = (mission.Rewards ?? Array.Empty<RewardSlotData>()).ToList();
            if (rewards.Count > 0)
            {
                // The common UI's popup is tried first, then a RewardPopup found in the scene.
                // With neither, the rewards are granted without any popup.
                var popup = UIManager.Find<RewardPopup>();
                if (CommonUIManager.Instance != null && CommonUIManager.Instance._rewardPopup != null)
                    await CommonUIManager.Instance.ShowRewardPopup(rewards);
                else if (popup != null) await popup.ShowPopup(rewards);
                else rewards.ForEach(r => r.Grant());
            }
            // Rewarded is set only after the popup closes. ActivateMission reads this state, with
            // CompleteDay, to reopen daily missions on a later day.
            SetMissionState(missionID, MissionState.Rewarded);
            mission.Deactivate();
            OnMissionCleared?.Invoke();

            // Example: completing Treasure_Meet_Haruko (index 1) activates and plays
            // Treasure_Fix_Ema (index 2). The last step, or a mission outside the chain (index
            // -1), starts nothing.
            int step = Array.IndexOf(TreasureChain, missionID);
            if (step >= 0 && step + 1 < TreasureChain.Length && ActivateMission(TreasureChain[step + 1]))
                await PlayMission(TreasureChain[step + 1]);
            return true;
        }

        /// <summary>
        /// Fire and forget: the caller sees neither the result nor the popup wait.
        /// </summary>
        public void EndMission(MissionID missionID) => CompleteMission(missionID).Forget();

        // The panel's view of a mission: its summary, or one built from the table when the mission keeps none
        public MissionSummaryData GetSummaryData(MissionID missionID)
        {
            var mission = GetMission(missionID);
            // A missing mission gets a fresh summary keyed by its ID.
            var summary = mission?.SummaryData ?? new MissionSummaryData($"Mission.{missionID}");
            // A mission absent from the table counts as Collect.
            summary._kind = DataManager.Mission.TableDict.TryGetValue(missionID, out var row) ? row.Type : MissionType.Collect;
            if (mission is Mission.HeroineNeedItemMission.HeroineNeedItemMission need) summary.ProgressDatas = need.ItemProgress();
            // Once a goal line has been built here, it is rebuilt on every call. Its done flag
            // then follows HasFinished and replaces the item progress set just above.
            if (summary.ProgressDatas == null || summary.ProgressDatas.Count == 0 || _builtGoalMissions.Contains(missionID))
            {
                summary.ProgressDatas = new List<MissionProgressData> { new($"Mission.{missionID}.Goal", HasFinished(missionID), 0) };
                _builtGoalMissions.Add(missionID);
            }
            // The mission's rewards fill the summary only when the summary has none of its own.
            if (summary.RewardData.Length == 0 && mission?.Rewards != null) summary.RewardData = mission.Rewards;
            return summary;
        }

        // New game: the treasure story begins; later calls resume nothing (the states are saved)
        public void ApplyPlayData()
        {
            // This runs only when no chain step has any state yet, so a loaded game does not
            // restart the story.
            if (TreasureChain.All(id => GetState(id) == MissionState.None)) ActivateMission(TreasureChain[0]);
        }

        // Each time slot: started missions begin, missions whose conditions now hold start, the next story step plays, running missions update
        public void TimelyProcess()
        {
            // missions that started in an earlier slot begin now
            foreach (var pair in Missions)
                if (GetState(pair.Key) == MissionState.Activated && !TreasureChain.Contains(pair.Key) && !TalkMissions.Contains(pair.Key)) PlayMission(pair.Key).Forget();
            // Missions whose conditions hold activate here, except spot missions. The first loop
            // has already run, so these play from the next slot.
            foreach (var pair in Missions)
                if (GetState(pair.Key) == MissionState.None && pair.Value.CanSet && !SpotMissions.Contains(pair.Key)) ActivateMission(pair.Key);
            // Example: Treasure_Fix_Ema (i = 2) activates once Treasure_Meet_Haruko has finished,
            // even if completing it did not start the step.
            for (int i = 1; i < TreasureChain.Length; i++)
                if (GetState(TreasureChain[i]) == MissionState.None && HasFinished(TreasureChain[i - 1])) ActivateMission(TreasureChain[i]);
            // At most one chain step plays per slot, the first activated one in chain order.
            var step = TreasureChain.FirstOrDefault(id => GetState(id) == MissionState.Activated);
            if (step != MissionID.None) PlayMission(step).Forget();
            // IsRunning includes Activated, so missions activated this slot are updated before
            // they have played.
            foreach (var pair in Missions)
                if (pair.Value is ITimelyProcess timely && IsRunning(pair.Key)) timely.TimelyProcess();
        }
    }

    // The play scene's side of the mission manager: its phases and the game signals the missions wait for
    public class MissionHandler : MonoBehaviour, ISubscriber, IPlayDataApply, ITimelyProcess
    {
        // A play scene starts with a fresh mission manager (the listeners of the last scene are gone)
        public void Awake()
        {
            // The missions live in the manager, so their per-scene state goes with it.
            Singleton<MissionManager>._instance = null;
            GameSystem.Reset();
        }

        public void SubscribeObserver()
        {
            var game = GameSystem.Instance;
            // Sector changes and item gains are passed on to the game's managers. Nothing is
            // subscribed when SpotManager or ItemManager is missing.
            SpotManager.Instance?.OnSectorChangeEnd.Subscribe(new Observer<int> { _name = nameof(MissionHandler), _action = game.SectorProcessManager.NotifyStartSector });
            ItemManager.Instance?.OnItemIHaveIncrease.Subscribe(new Observer<ItemID> { _name = nameof(MissionHandler), _action = game.PlayerInventoryManager.NotifyGetItem });
        }

        public void ApplyPlayData() => MissionManager.Instance.ApplyPlayData();

        public void TimelyProcess() => MissionManager.Instance.TimelyProcess();
    }
}
