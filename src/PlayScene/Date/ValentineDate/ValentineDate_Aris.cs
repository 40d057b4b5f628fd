/*
 * Adds nothing to ValentineDate: every member forwards to the wrapped date.
 */
using Obmelia.PlayScene.Date;

namespace Obmelia.PlayScene.Story
{
    public class ValentineDate_Aris : ValentineDate
    {
        public ValentineDate_Aris(DateID id, MonoBehaviourDateBase date) : base(id, date) { }
    }
}
