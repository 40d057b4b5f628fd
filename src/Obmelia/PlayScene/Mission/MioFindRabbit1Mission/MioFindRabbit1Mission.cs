/*
 * Drives one step of Mio's rabbit search. Once played, it hooks a talk callback onto every party
 * member other than the main character. The first such talk while Mio is in the party plays the
 * start event if needed and then closes the mission. Closing it ends the mission, sets Mio's
 * clothes code to 1 and switches her from default to outfit mode, in that order. Rewards and
 * summary come from the serialized _summaryData.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Mission.MioFindRabbit1Mission
{
    public class MioFindRabbit1Mission : MissionBase, IHeroineMission
    {
        public MissionSummaryData _summaryData;
        public const int TalkPeopleCount = 3;
        public const EventID StartEvent = EventID.Mission_Mio_Find_Rabbit_1;
        public const EventID EndEvent = EventID.Mission_Mio_Find_Rabbit_2;
        public const MissionID PrevMission = MissionID.Mio_Rabbit_Food;
        public const MissionID NextMission = MissionID.Mio_Find_Rabbit_2;
        public const int NeedFavor = 70;

        public CharacterPatternID PatternID;
        public override Sprite TabIcon { get { return LoadingData.GetCommonIcon(IconID.Tab_Mission_Heroine_Icon); } }
        public override MissionSummaryData SummaryData
        {
            get { return _summaryData; }
        }
        public override RewardSlotData[] Rewards
        {
            get
            {
                return _summaryData.RewardData;
            }
        }
        public string MissionName
        {
            // Returns the title of the mission registered as Mio_Find_Rabbit_2, not the title of
            // this mission.
            get { return MissionManager.MissionCollection.Find(x => x.MissionInfo.ID == MissionID.Mio_Find_Rabbit_2).SummaryData.Title; }
        }
        public CharacterID CharacterID
        {
            get { return CharacterID.Mio; }
        }
        public int IncreaseFavor
        {
            get { return NeedFavor; }
        }
        public override string HalfBody
        {
            get { return LoadingData.GetCommonImage(HalfID.Mio_HalfBody_Main_Smile); }
        }
        public override bool CanSet { get { return true; } }

        public override void Init(MissionID id)
        {
            base.Init (id);
            // Keeps the Prefab of Mio's pattern entry whose PatternID is 0.
            PatternID = LoadingData.GetCharacterPattern(CharacterID.Mio).Find(x => x.PatternID == 0).Prefab;
        }
        public override bool Activate()
        {
            return true;
        }

        public override bool Deactivate()
        {
            return true;
        }
        public override void UpdateSummaryData()
        {
        }
        public override async UniTask Play()
        {
            await base.Play();
            try
            {
                // Every registration uses the same callback, so a talk with any of these members
                // runs OnTalkToPartyMember. Any exception thrown during registration is caught and
                // dropped, so Play still completes.
                foreach (CharacterID item in GameSystem.Instance.PartyManager.GetAllMember())
                {
                    if (item == CharacterID.MainCharacter)
                    {
                        continue;
                    }
                    GameSystem.Instance.HeroineManager.RegisterEvent(item, OnTalkToPartyMember);
                }
            }
            catch
            {
                ;
            }
        }
        public async void OnTalkToPartyMember()
        {
            // Talks are ignored while Mio is absent, which leaves the mission open and the
            // callbacks in place.
            if(!GameSystem.Instance.PartyManager.IsExistInParty(CharacterID.Mio))
            {
                return;
            }

            GameSystem.Instance.HeroineManager.UnRegisterEvent(CharacterID.Mio);
            bool temp = false;
            // The start event plays only when IsPlayedEvent returns true and reports false through
            // temp. In every case the mission then finishes.
            if (GameSystem.Instance.GameData.IsPlayedEvent(StartEvent, out temp))
            {
                if (false == temp)
                {
                    await GameSystem.Instance.EventViewerManager.Play(StartEvent);
                }
            }
            FinishFindRabbit();
        }

        public void FinishFindRabbit()
        {
            GameSystem.Instance.MissionManager.EndMission(MissionID.Mio_Find_Rabbit_1);
            GameSystem.Instance.GameData.EditCharacterData(CharacterID.Mio).ClothesCode = 1;
            GameSystem.Instance.HeroineManager.ChangeModeDefaultToOutfit(CharacterID.Mio);
        }
    }
}
