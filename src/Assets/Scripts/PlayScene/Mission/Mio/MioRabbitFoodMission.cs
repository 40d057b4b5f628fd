/*
 * Defines a Mio heroine need-item mission built on the HeroineNeedItemMission base. It is offered
 * once Mio_Squid_Porridge is finished and the mission has not been activated. The class only
 * supplies data to the base: the name, the character, the needed items, a base favor gain of 10,
 * and the start and end events. Activation and completion defer entirely to the base class.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Mission.HeroineNeedItemMission;
using Spine.Unity;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    public class MioRabbitFoodMission : HeroineNeedItemMission.HeroineNeedItemMission
    {
        public CharacterPatternID _patternID;

        public const MissionID PrevMission = MissionID.Mio_Squid_Porridge;

        public override string MissionName => "米奥的小需求";

        public override CharacterID CharacterID => CharacterID.Mio;

        /// <summary>
        /// A new list of seven entries is built on every read. The orange entry is the only one
        /// built with 6 rather than 1.
        /// </summary>
        public override List<NeedItemData> NeedItems => new List<NeedItemData>()
        {
            new NeedItemData(ItemID.Fish, 1), new NeedItemData(ItemID.Orange, 6), new NeedItemData(ItemID.Meat, 1),
            new NeedItemData(ItemID.CabbageA, 1), new NeedItemData(ItemID.Apple, 1),
            new NeedItemData(ItemID.Rice, 1), new NeedItemData(ItemID.Potato, 1),
        };

        public override int BaseIncreaseFavor
        {
            get { return 10; }
        }

        public override EventID StartEvent => EventID.Mission_Mio_Rabbit_Food_Start;
        public override EventID EndEvent => EventID.Mission_Mio_Rabbit_Food_Complete;

        public const int NeedFavor = 50;


        /// <summary>
        /// Unlike the Julia missions, IsFinished is not checked. Only the finished prerequisite and
        /// the activation flag gate this mission.
        /// </summary>
        public override bool CanSet => MissionManager.Instance.HasFinished(PrevMission) && !HasActivated;


        public override bool Activate()
        {
            bool activate = base.Activate();
            if (activate)
            {
            }

            return activate;
        }

        public override UniTask<bool> Complete()
        {
            return base.Complete();
        }
    }
}
