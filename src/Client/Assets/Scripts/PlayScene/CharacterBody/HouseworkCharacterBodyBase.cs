/*
 * Abstract base for housework bodies; it ties the date and mission gates and the second
 * interaction entry to whether all of the Dad1 dialogue's conditions pass.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public abstract class HouseworkCharacterBodyBase : CharacterBodyBase
    {
        /// <summary>
        /// Same character rule as the base, plus every condition of the Dad1 entry in
        /// _talkDialogueDatas passing; First throws if there is no Dad1 entry.
        /// </summary>
        public override bool CanSetDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => CharacterID is not CharacterID.Hiori && _talkDialogueDatas.First(x => x.Type is DialogueType.Dad1).ConditionIDs.TrueForAll(x => Managers.Event.EventConditionCheck(x, true));
        }

        /// <summary>
        /// Hiori and Takane stay excluded before the Dad1 check.
        /// </summary>
        public override bool CanSetMission
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => CharacterID is not CharacterID.Hiori and not CharacterID.Takane && _talkDialogueDatas.First(x => x.Type is DialogueType.Dad1).ConditionIDs.TrueForAll(x => Managers.Event.EventConditionCheck(x, true));
        }
        
        public override List<InteractionUIData> InteractionDatas
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // E.g. with all Dad1 conditions met, the list is ChangeInteraction then
                // HousekeepingDad; otherwise the second entry is ImpossibleDad.
                if (_interactable)
                {
                    InteractionUIData dadData = _talkDialogueDatas.First(x => x.Type is DialogueType.Dad1).ConditionIDs.TrueForAll(x => Managers.Event.EventConditionCheck(x, true)) ? InteractionUIData.HousekeepingDad : InteractionUIData.ImpossibleDad;
                    return new() { InteractionUIData.ChangeInteraction, dadData};
                }

                return new();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleInteraction()
        {
            
        }
    }
}
