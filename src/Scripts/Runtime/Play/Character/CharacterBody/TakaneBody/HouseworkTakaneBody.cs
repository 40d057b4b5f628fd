/*
 * Housework variant of the Takane body. Its half-body name comes from GetHalfBodyNameBySmallDice,
 * and its gift reaction and talk dialogue lists are looked up by the housework type held in
 * HouseworkInitData.
 */
using System.Collections.Generic;
using Obmelia.Localize;
using Obmelia.PlayScene.Dialogue;

namespace Obmelia.PlayScene
{
    public partial class HouseworkTakaneBody : HouseworkCharacterBodyBase
    {
        public override string HalfBodyName => GetHalfBodyNameBySmallDice();

        public override List<DialogueData> GiftReactionDialogueDatas =>
            CharacterMissionExtension.TakaneHouseWorkGiftReactionDialogueDatas[HouseworkInitData.HouseworkType];

        public override List<DialogueData> TalkDialogueDatas =>
            CharacterMissionExtension.TakaneHouseWorkTalkDialogueDatas[HouseworkInitData.HouseworkType];
    }
}
