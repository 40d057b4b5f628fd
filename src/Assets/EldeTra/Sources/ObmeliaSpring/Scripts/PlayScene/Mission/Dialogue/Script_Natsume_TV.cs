using Obmelia;
using Obmelia.PlayScene;

namespace ValvoMex.PlayScene.Dialogue
{
    // Natsume's TV talk: the living-room TV is fixed
    public class Script_Natsume_TV : StoryScript
    {
        public static readonly Script_Natsume_TV instance = new();

        /// <summary>
        /// Read fresh on every access, so it follows the mission state.
        /// </summary>
        public override bool _complete => MissionManager.Instance.HasFinished(MissionID.Takane_LivingRoom_TV);
    }
}
