/*
 * Mio body for the bug mission; it replaces the base Interact entirely.
 */
using Cysharp.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public class BugMissionMioBody : MioBody
    {
        /// <summary>
        /// Plays BugMission_MioBugFirst1 only at step MioMissionStep1_1; at any other step a click
        /// does nothing, and base Interact is never called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask Interact()
        {
            switch (Managers.GameMission.CurrentGameMissionStep.GameMissionStepID)
            {
                case GameMissionStepID.MioMissionStep1_1:
                    await Managers.ScenePresentation.PlayAsync("BugMission_MioBugFirst1");

                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BugMissionMioBody()
        {
            
        }
    }
}
