using Obmelia;
using Obmelia.PlayScene;

namespace ValvoMex.PlayScene.Dialogue
{
    // Fumio's spring invitation, after the mended shrine is seen
    public class Script_Fumio22 : StoryScript
    {
        public static readonly Script_Fumio22 instance = new();

        /// <summary>
        /// Read fresh on every access, so it follows the mission state.
        /// </summary>
        public override bool _complete => MissionManager.Instance.HasFinished(MissionID.Treasure_After_Fix_Ema);
    }
}
