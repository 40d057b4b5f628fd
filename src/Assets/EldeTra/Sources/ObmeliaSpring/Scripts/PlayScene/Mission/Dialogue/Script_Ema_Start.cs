using Obmelia;
using Obmelia.PlayScene;

namespace ValvoMex.PlayScene.Dialogue
{
    // Ema's story begins when the first treasure chain has ended
    public class Script_Ema_Start : StoryScript
    {
        public static readonly Script_Ema_Start instance = new();

        /// <summary>
        /// Read fresh on every access, so it follows the mission state.
        /// </summary>
        public override bool _complete => MissionManager.Instance.HasFinished(MissionID.Treasure_Noti_End_1);
    }
}
