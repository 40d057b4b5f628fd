/*
 * Takane body variant that turns off interaction, date setting and mission setting.
 */
using Spine.Unity;

namespace Obmelia.PlayScene
{
    public class ShowerTakaneBody : TakaneBody
    {
        public override bool Interactable => false;
        public override bool CanSetDate => false;
        public override bool CanSetMission => false;
    }
}
