using Obmelia;
using Obmelia.PlayScene;

namespace ValvoMex.PlayScene.Dialogue
{
    // Yukari's second visit: the shrine has been cleaned
    public class Script_Yukari_New_2 : StoryScript
    {
        public static readonly Script_Yukari_New_2 instance = new();

        /// <summary>
        /// Read fresh on every access, so it follows the mission state.
        /// </summary>
        public override bool _complete => MissionManager.Instance.HasFinished(MissionID.Treasure_Clean_Shrine);
    }
}
