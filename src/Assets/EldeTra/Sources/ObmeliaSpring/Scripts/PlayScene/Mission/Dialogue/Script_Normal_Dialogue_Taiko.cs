using Obmelia;
using Obmelia.PlayScene;

namespace ValvoMex.PlayScene.Dialogue
{
    // The drum talk of the first treasure night
    public class Script_Normal_Dialogue_Taiko : StoryScript
    {
        public static readonly Script_Normal_Dialogue_Taiko instance = new();

        public override bool _complete => EventManager.LoadState(EventID.TreasureEvent01_3) == EventState.Complete;
    }
}
