using Obmelia;
using Obmelia.PlayScene;

namespace ValvoMex.PlayScene.Dialogue
{
    // Rinko on the foxes: the fox night at the shrine
    public class Script_RinkoKitsune3 : StoryScript
    {
        public static readonly Script_RinkoKitsune3 instance = new();

        public override bool _complete => EventManager.LoadState(EventID.TreasureEvent02_2) == EventState.Complete;
    }
}
