/*
 * Adds nothing to ValentineDate: every member forwards to the wrapped date.
 */
using Obmelia.PlayScene.Date;

namespace Obmelia.PlayScene.Story
{
    public class ValentineDate_Asera : ValentineDate
    {
        public ValentineDate_Asera(DateID id, MonoBehaviourDateBase date) : base(id, date) { }
    }
}
