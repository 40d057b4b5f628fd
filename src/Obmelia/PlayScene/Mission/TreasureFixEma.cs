/*
 * Treasure mission that waits until Ema is in the party in sector 7, then watches item pickups and
 * talk starts. Once a talk begins while at least three special wood pieces are held, the mission
 * is ended. Activate either starts this detection at once or defers it to the sector-start event.
 * Deactivate removes all three handlers.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    public class TreasureFixEma : TreasureMission, ITimelyProcess
    {
        public MissionSummaryData _summaryData;
        public override MissionSummaryData SummaryData
        {
            get { return _summaryData; }
        }
        public override bool CanSet { get { return false; } }
        public const ItemID NeedItem = ItemID.Special_Wood_Piece;
        public const int NeedAmount = 3;
        public const SpotID EventSpot = SpotID.Home;
        public const int EventSector = 7;
        /// <summary>
        /// Returns true only when detection starts immediately. With Ema absent, nothing is
        /// subscribed and false is returned.
        /// </summary>
        public override bool Activate()
        {
            if (GameSystem.Instance.PartyManager.IsExistInParty(CharacterID.Ema))
            {
                if (GameSystem.Instance.SectorProcessManager.CurrentSectorID == EventSector)
                {
                    StartDetectComplete();

                    return true;
                }
                else
                {
                    GameSystem.Instance.SectorProcessManager.StartSector += OnStartSector;
                }
            }

            return false;
        }
        public void StartDetectComplete()
        {
            GameSystem.Instance.PlayerInventoryManager.GetItemEvent += OnGetItem;
            GameSystem.Instance.HeroineManager.TalkStart += OnTalkStart;
        }

        public override bool Deactivate()
        {
            // Removing a handler that was never added does nothing for C# events, so this is valid
            // from any state.
            GameSystem.Instance.SectorProcessManager.StartSector -= OnStartSector;
            GameSystem.Instance.PlayerInventoryManager.GetItemEvent -= OnGetItem;
            GameSystem.Instance.HeroineManager.TalkStart -= OnTalkStart;
            return false;
        }

        public override void UpdateSummaryData()
        {
        }
        public override async UniTask Play()
        {
            await GameSystem.Instance.EventViewerManager.Play(EventID.Mission_Treasure_Fix_Ema);
            await base.Play();
            try
            {
                // If the main character's field object is at Home, a second event plays and
                // StartTalk is queued to run after it. Exceptions in this block are swallowed.
                if (GameSystem.Instance.FieldObjectManager.IsExistTargetFieldObject(SpotID.Home, TargetID.MainCharacter))
                {
                    await GameSystem.Instance.EventViewerManager.Play(EventID.No_Item_For_Sister_Super_New_Home);
                    GameSystem.Instance.EventViewerManager.RegisterPostProcessEvent(EventID.No_Item_For_Sister_Super_New_Home, GameSystem.Instance.HeroineManager.StartTalk);
                }
            }
            catch
            {
                ;
            }
        }
        public override async UniTask<bool> Complete()
        {
            return true;
        }

        public void TimelyProcess()
        {
            // Logs only when the mission is both set and completed.
            if(false == IsSet) return;
            if(false == IsCompleted) return;

            Debug.Log("TimelyProcess");
        }

        public void OnStartSector(int sectorID)
        {
            if (sectorID != EventSector) return;

            // Unsubscribes first so that detection starts only once, on the first start of sector
            // 7.
            GameSystem.Instance.SectorProcessManager.StartSector -= OnStartSector;
            StartDetectComplete();
        }

        public void OnGetItem(ItemID itemID)
        {
            if (itemID != NeedItem) return;

            UpdateSummaryData();
        }

        public void OnTalkStart()
        {
            // Example: holding 2 pieces returns early, while holding 3 or more ends
            // Treasure_Fix_Ema at this talk.
            if (GameSystem.Instance.PlayerInventoryManager.GetItemCount(NeedItem) < NeedAmount) return;

            GameSystem.Instance.MissionManager.EndMission(MissionID.Treasure_Fix_Ema);
        }
    }
}
