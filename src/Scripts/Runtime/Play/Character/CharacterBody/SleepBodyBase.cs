/*
 * Base body for a character that cannot be interacted with: it turns off interaction, date and
 * mission setting, uses one fixed half-body image name, and refuses every bubble by returning
 * false.
 */
namespace Obmelia.PlayScene
{
    #region Takane
    public abstract class SleepBodyBase : CharacterBodyBase
    {
        public override bool Interactable => false;
        public override string HalfBodyName => "TakaneNormalHalfBody1";
        public override bool CanSetDate => false;
        public override bool CanSetMission => false;

        public override bool SetBubble(CharacterBubbleType type)
        {
            return false;
        }
    }
    #endregion
}
