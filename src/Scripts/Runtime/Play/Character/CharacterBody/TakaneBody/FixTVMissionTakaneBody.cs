/*
 * Interaction first plays a talk-area dialogue when the FixTV mission has started effect, then
 * continues with the base TakaneBody interaction.
 */
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Dialogue;
using LocalizeAsset = Obmelia.Localize.LocalizeAsset;

namespace Obmelia.PlayScene
{
    public class FixTVMissionTakaneBody : TakaneBody
    {
        public override async UniTask Interact()
        {
            if (MissionManager.HasStartEffective(MissionID.FixTV))
            {
                await DialogueManager.TalkAreaDialogue(LocalizeAsset.FixTV_StartLoseDialogue);
            }

            // Awaited after the dialogue, so the base interaction begins only once that dialogue
            // has finished.
            await base.Interact();
        }
    }
}
