using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Dialogue;
using UnityEngine;

namespace Obmelia.PlayScene.Mission.HeroineNeedItemMission
{
    public partial struct NeedItemData
    {
        public int Count { get => Amount; set => Amount = value; }
    }

    public abstract partial class HeroineNeedItemMission
    {
        public CancellationTokenSource _cts;

        // The missions name the mission before them as a constant PrevMission
        public MissionID PrevMission => GetType().GetField(nameof(PrevMission), BindingFlags.Public | BindingFlags.Static)?.GetValue(null) is MissionID id ? id : MissionID.None;

        public bool IsPrevMissionCompleted() => PrevMission == MissionID.None || MissionManager.Instance.HasFinished(PrevMission);

        public bool IsCanTakanePhoneCall(MissionID prevMission) => !MissionClear && MissionManager.Instance.HasFinished(prevMission);

        // The needed items not handed over yet (the handed ones are kept in the mission's save data)
        public List<NeedItemData> RemainingItems =>
            NeedItems.Where(n => !(DataRepositoryManager.Instance.GetMissionData(_id)?.Datas.ContainsKey((int)n.ItemID) ?? false)).ToList();

        public void Delivered(ItemID itemID)
        {
            var dto = DataRepositoryManager.Instance.GetMissionData(_id);
            dto.Datas[(int)itemID] = NeedItems.Find(n => n.ItemID == itemID).Amount;
            DataRepositoryManager.Instance.UpdateMissionData(dto);
            UpdateSummaryData();
        }

        // The mission panel's conditions: each item to hand over, done once handed
        public List<MissionProgressData> ItemProgress()
        {
            var remaining = RemainingItems.Select(n => n.ItemID).ToList();
            return NeedItems.Select((n, i) => new MissionProgressData(
                $"{ItemManager.Instance?.Name(n.ItemID) ?? n.ItemID.ToString()} x{n.Amount}", !remaining.Contains(n.ItemID), i)).ToList();
        }

        // Fish missions also need the catch: the record must hold the fish asked for
        public bool HasNeededFish() => this is not INeedFishMission fish ||
            fish.NeedFishDatas.All(n => PlayLog.FishData.GetValueOrDefault(n.FishID) >= n.Amount);

        // The catch is taken, the end event plays and her favour rises
        public async UniTask FinishAsync()
        {
            if (this is INeedFishMission fish) fish.NeedFishDatas.ForEach(n => PlayLog.RemoveFish(n.FishID, n.Amount));
            await DialogueManager.Instance.Play(EndEvent);
            CompleteMission();
        }

        // Favour follows the difficulty of the play data
        public void InitDifficulty() { }

        // The needed items the player holds enough of, with the count to hand over
        public List<(ItemID item, int subCount)> CheckItems() =>
            NeedItems.Where(n => (DataRepositoryManager.Instance.GetItemData(n.ItemID)?.IHave ?? 0) >= n.Amount).Select(n => (n.ItemID, n.Amount)).ToList();

        // Waits until the bag holds every needed item, then tells the player to hand them over
        public async UniTask DetectItemComplete(CancellationToken token)
        {
            await UniTask.WaitUntil(() => CheckItems().Count == NeedItems.Count, cancellationToken: token);
            CommonUIManager.Instance?.ShowNotice($"{MissionName}: {CharacterID.GetCharacterName()}");
        }

        // A heroine clicked while her item mission runs takes the needed items the bag holds; the mission then completes if its goal is met.
        // False: no such mission, or none of its remaining items held (she talks instead)
        public static async UniTask<bool> HandOver(CharacterID characterID)
        {
            var mission = MissionManager.MissionCollection.OfType<HeroineNeedItemMission>()
                .FirstOrDefault(m => m.CharacterID == characterID && MissionManager.IsRunning(m._id));
            if (mission == null) return false;
            var held = mission.CheckItems().Where(c => mission.RemainingItems.Exists(n => n.ItemID == c.item)).ToList();
            if (held.Count == 0 && mission.RemainingItems.Count > 0) return false;
            held.ForEach(c => mission.GiveItem(c.item));
            await MissionManager.Instance.CompleteMission(mission._id);
            return true;
        }

        public void GuideLog(params string[] parts) => Debug.Log($"[Guide] {string.Join(" ", parts)}");
    }
}

namespace Obmelia.PlayScene.Dialogue
{
    // A one-line message shown between dialogue events
    public class SimpleMessageEvent
    {
        public readonly string Message;
        public SimpleMessageEvent(string message) => Message = message;
    }

    public static class SimpleMessageEventExtensions
    {
        public static void QueueEvent(this DialogueManager manager, SimpleMessageEvent message) => CommonUIManager.Instance?.ShowNotice(message.Message);

        public static UniTask ExecuteEvent(this DialogueManager manager, Mission.MissionDialogueEvent missionEvent) => missionEvent.Execute(manager);
    }
}

namespace Obmelia.PlayScene.Manager
{
    public enum PromptID { What, Rewrite }

    // The heroine missions' view of the play scene, answered by its managers
    public static partial class OwnerScene
    {
        public static readonly MissionControl MissionController = new();
        public static readonly HeroineControl HeroineController = new();
        public static readonly EventControl EventController = new();
        public static readonly Messages RoughName = new();
        public static readonly HomeNotice Home = new();
        public static readonly Bag BagController = new();
        public static readonly Prompts ButtonPromptController = new();

        public class MissionControl
        {
            public readonly Observable<Sprite> DeActivatedIcon = new() { Value = Resources.Load<Sprite>("Images/Icon/Tab_Mission_Heroine_Icon") };
            // Normal missions wait while a heroine mission runs
            public bool NormalMissionBootsEnable = true;
        }

        public class HeroineControl
        {
            public CharacterDTO GetHeroine(CharacterID characterID) => DataRepositoryManager.Instance.GetCharacterData(characterID);
        }

        public class EventControl
        {
            public void StartEvent(EventID eventID) => GameSystem.Instance.EventViewerManager.Play(eventID).Forget();
        }

        public class Messages
        {
            public UniTask ProgressMessageReading(string message)
            {
                CommonUIManager.Instance?.ShowNotice(message);
                return UniTask.CompletedTask;
            }
        }

        public class HomeNotice
        {
            public readonly Notice ShowOutgoingNoti = new();
        }

        public class Notice
        {
            public UniTask Show(string message, float duration)
            {
                CommonUIManager.Instance?.ShowNotice(message, duration);
                return UniTask.CompletedTask;
            }
        }

        public class Bag
        {
            public Dictionary<ItemID, BagItem> ItemDatas => DataRepositoryManager.Instance.GetItemDatas().ToDictionary(p => p.Key, p => new BagItem { Amount = p.Value.IHave });

            public bool RemoveItemByItemID(ItemID itemID, int amount) => ItemManager.Instance.DecreaseIHave(itemID, amount) >= 0;
        }

        public class BagItem
        {
            public int Amount;
        }

        public class Prompts
        {
            public UniTask Request(PromptID promptID)
            {
                CommonUIManager.Instance?.ShowNotice(LocalizeManager.LocalizeText($"Prompt.{promptID}"));
                return UniTask.CompletedTask;
            }
        }
    }

    // The guide character's progress per heroine
    public static class ActorGuideSystem
    {
        static readonly Dictionary<CharacterID, int> Progress = new();
        public static readonly Dictionary<CharacterID, string> Expressions = new();

        public static bool IsLocked(CharacterID characterID) => false;
        public static int GetProgress(CharacterID characterID) => Progress.TryGetValue(characterID, out var p) ? p : 0;
        public static void SetProgress(CharacterID characterID, int progress) => Progress[characterID] = progress;

        public static UniTask ChangeSpeakerExpressionWithVideo(CharacterID characterID, string speaker, string expression, bool loop)
        {
            Expressions[characterID] = expression;
            return UniTask.CompletedTask;
        }
    }

    public static partial class DifficultyHandler
    {
        public static int CalcurateFavor(int baseFavor) => baseFavor;
    }
}
