/*
 * Shared Takane body rules: the half-body image name and the talk dialogues follow the current
 * expression ID, and gift reaction dialogues follow the favor level.
 */
using System.Collections.Generic;
using Obmelia.Localize;
using Obmelia.PlayScene.Dialogue;
using Spine.Unity;

namespace Obmelia.PlayScene
{
    public abstract partial class TakaneBody : CharacterBodyBase
    {
        /// <summary>
        /// The +1 makes names start at 1, so expression ID 0 gives "TakaneNormalHalfBody1".
        /// </summary>
        public override string HalfBodyName => $"TakaneNormalHalfBody{(int)HalfBodyExpressionID + 1}";
        public override List<DialogueData> GiftReactionDialogueDatas =>
            CharacterMissionExtension.TakaneGiftReactionDialogueDatas[FavorLevel];
        public override List<DialogueData> TalkDialogueDatas =>
            CharacterMissionExtension.TakaneTalkDialogueDatas[HalfBodyExpressionID];
    }
}
