/*
 * Adds nothing to ValentineDate: every member forwards to the wrapped date object.
 */
using Obmelia.PlayScene.Date;

namespace Obmelia.PlayScene.Story
{
    public class ValentineDate_Sistina : ValentineDate
    {
        public ValentineDate_Sistina(DateID id, MonoBehaviourDateBase date) : base(id, date) { }
    }
}
