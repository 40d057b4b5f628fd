/*
 * Adds nothing to ValentineDate: every member forwards to the wrapped date.
 */
using Obmelia.PlayScene.Date;

namespace Obmelia.PlayScene.Story
{
    public class ValentineDate_Rizza : ValentineDate
    {
        public ValentineDate_Rizza(DateID id, MonoBehaviourDateBase date) : base(id, date) { }
    }
}
