/*
 * Abstract base for Asami's bodies; it supplies the full-body asset name and reads the gift and
 * talk dialogue lists from the dialogue tables.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public abstract class AsamiBody : CharacterBodyBase
    {
        public override string HalfBodyName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => $"Ho_{AssetUtil.GetCharacterAssetName(CharacterID)}_Fullbody";
        }
        
        /// <summary>
        /// Each get re-reads the table by character id and indexes it by the current time type, so
        /// the list follows that time and the key must exist.
        /// </summary>
        public override List<DialogueData> GiftReactionDialogueDatas
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Managers.DTO.GiftDialogueDTO.GetItemByCharacterID(CharacterID)[GameData.Instance.CurrentTimeType];
        }
        
        public override List<DialogueData> TalkDialogueDatas
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Managers.DTO.TalkDialogueDTO.GetItemByCharacterID(CharacterID)[GameData.Instance.CurrentTimeType];
        }
    }
}
