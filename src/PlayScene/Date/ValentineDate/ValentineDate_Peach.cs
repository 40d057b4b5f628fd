/*
 * Adds nothing to ValentineDate: every member forwards to the wrapped date.
 */
using Obmelia.PlayScene.Date;

namespace Obmelia.PlayScene.Story
{
    public class ValentineDate_Peach : ValentineDate
    {
        public ValentineDate_Peach(DateID id, MonoBehaviourDateBase date) : base(id, date) { }
    }
}
