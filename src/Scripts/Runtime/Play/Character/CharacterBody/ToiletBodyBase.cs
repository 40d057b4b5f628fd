/*
 * Base body that turns off interaction, dates and missions, refuses every bubble, and uses its own
 * BodyName as its half-body name.
 */
namespace Obmelia.PlayScene
{
    public abstract partial class ToiletBodyBase : CharacterBodyBase
    {
        public override bool Interactable => false;
        public override string HalfBodyName => BodyName;
        public override bool CanSetDate => false;
        public override bool CanSetMission => false;

        public override bool SetBubble(CharacterBubbleType type)
        {
            return false;
        }
    }
}
