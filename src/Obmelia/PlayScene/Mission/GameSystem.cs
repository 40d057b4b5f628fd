using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    public abstract partial class MissionBase
    {
        public bool IsSet => MissionManager.IsRunning(_id);
        // a mission whose own steps end it marks itself completed (TakaneLivingRoomTVMission.Complete); the manager then completes it
        public bool IsCompleted { get => MissionManager.Instance.HasFinished(_id) || _isCompleted; set => _isCompleted = value; }
        bool _isCompleted;
    }
}

namespace Obmelia.PlayScene
{
    public enum TargetID { MainCharacter }

    // The story missions' view of the play scene, each part answered by the scene's managers
    public partial class GameSystem
    {
        /// <summary>
        /// Reset replaces this object, so read Instance each time instead of keeping a reference;
        /// the nested managers are replaced along with it.
        /// </summary>
        public static GameSystem Instance { get; private set; } = new();

        /// <summary>
        /// Drops every registered talk action, every subscriber to these managers' events, and
        /// every stored character look.
        /// </summary>
        public static void Reset() => Instance = new();

        public readonly EventViewer EventViewerManager = new();
        public readonly Heroines HeroineManager = new();
        public readonly Party PartyManager = new();
        public readonly Sectors SectorProcessManager = new();
        public readonly Inventory PlayerInventoryManager = new();
        public readonly FieldObjects FieldObjectManager = new();
        /// <summary>
        /// Not owned here: this forwards to the shared MissionManager, which Reset leaves
        /// untouched.
        /// </summary>
        public MissionManager MissionManager => MissionManager.Instance;
        public readonly Data GameData = new();

        public class Data
        {
            public readonly Dictionary<CharacterID, CharacterLook> Looks = new();

            // true when the event is known; played tells whether it has been seen
            public bool IsPlayedEvent(EventID eventID, out bool played)
            {
                // With no EventManager, played is false, so a missing driver reads as unseen.
                played = EventManager.Instance != null && EventManager.Instance.GetState(eventID) == EventState.Complete;
                // The result does not depend on the driver; only EventID.None counts as unknown.
                return eventID != EventID.None;
            }

            /// <summary>
            /// The first call creates and stores a default look, so the returned object can be
            /// edited in place.
            /// </summary>
            public CharacterLook EditCharacterData(CharacterID characterID) =>
                Looks.TryGetValue(characterID, out var look) ? look : Looks[characterID] = new CharacterLook();
        }

        // The clothes a character wears, and whether the outfit replaces the default look
        public class CharacterLook
        {
            public int ClothesCode;
            public bool IsOutfit;
        }

        public class EventViewer
        {
            // Plays an event through the event driver; an event without its own class plays its scenario label
            public async UniTask Play(EventID eventID)
            {
                var events = EventManager.Instance;
                // With no driver, nothing plays and the call returns at once.
                if (events == null) return;
                await events.PlayEvent(eventID);
                // an event that ends without its scenario (MioFindRabbit1) is seen once played, as PlayScenario leaves one
                if (events.GetState(eventID) == EventState.Complete) return;
                events.ActivateEvent();
                events.RemoveActivated(eventID);
                await events.CompleteEvent(eventID);
            }

            // Runs the action once the event has completed
            public void RegisterPostProcessEvent(EventID eventID, Action action)
            {
                var observer = new Observer<EventID> { _name = $"PostProcess{eventID}" };
                observer._action = id =>
                {
                    // Completions of other events leave the observer subscribed. On its own event
                    // it unsubscribes before running the action, so the action runs at most once.
                    if (id != eventID) return;
                    EventManager.Instance.OnEventComplete.Unsubscribe(observer);
                    action();
                };
                // With no EventManager nothing is subscribed, and the action never runs.
                EventManager.Instance?.OnEventComplete.Subscribe(observer);
            }
        }

        public class Heroines
        {
            readonly Dictionary<CharacterID, Action> _talkEvents = new();

            public event Action TalkStart;

            // The next talk with the heroine runs the action instead of the usual talk
            public void RegisterEvent(CharacterID characterID, Action action) => _talkEvents[characterID] = action;

            public void UnRegisterEvent(CharacterID characterID) => _talkEvents.Remove(characterID);

            public bool HasEvent(CharacterID characterID) => _talkEvents.ContainsKey(characterID);

            // The player talks to a heroine
            public void Talk(CharacterID characterID)
            {
                // The action is removed before it runs, so it fires once and the following talk is
                // normal. The action may register a new one.
                if (_talkEvents.Remove(characterID, out var action)) action();
                else StartTalk();
            }

            public void StartTalk() => TalkStart?.Invoke();

            public void ChangeModeDefaultToOutfit(CharacterID characterID) => Instance.GameData.EditCharacterData(characterID).IsOutfit = true;
        }

        public class Party
        {
            /// <summary>
            /// These four are always members, even with uninitialized data; Distinct drops any
            /// repeat among the met characters.
            /// </summary>
            static readonly CharacterID[] Household = { CharacterID.MainCharacter, CharacterID.Asami, CharacterID.Mio, CharacterID.Takane };

            // The player and the heroines of the house, plus the characters met on the way
            public List<CharacterID> GetAllMember()
            {
                var met = DataRepositoryManager.Instance.GetCharacterDatas().Values.Where(c => c.Initialized).Select(c => c.ID);
                // Order: the household first, then the met characters in dictionary order. The
                // list is rebuilt on every call.
                return Household.Concat(met).Distinct().ToList();
            }

            public bool IsExistInParty(CharacterID characterID) => GetAllMember().Contains(characterID);
        }

        public class Sectors
        {
            public event Action<int> StartSector;
            /// <summary>
            /// 0 when no SpotManager exists.
            /// </summary>
            public int CurrentSectorID => SpotManager.Instance != null ? SpotManager.Instance.CurrentSector : 0;
            public void NotifyStartSector(int sectorID) => StartSector?.Invoke(sectorID);
        }

        public class Inventory
        {
            public event Action<ItemID> GetItemEvent;
            /// <summary>
            /// 0 for an item that has no data.
            /// </summary>
            public int GetItemCount(ItemID itemID) => DataRepositoryManager.Instance.GetItemData(itemID)?.IHave ?? 0;
            public void NotifyGetItem(ItemID itemID) => GetItemEvent?.Invoke(itemID);
        }

        public class FieldObjects
        {
            /// <summary>
            /// Only the main character is checked; any other target is never found.
            /// </summary>
            public bool IsExistTargetFieldObject(SpotID spotID, TargetID targetID) =>
                targetID == TargetID.MainCharacter && SpotManager.Instance != null && SpotManager.Instance.CurrentSpot == spotID;
        }
    }
}
