/*
 * Asami body for game missions whose Interact is empty, so a click runs no dialogue or
 * presentation; all other data comes from AsamiBody.
 */
using Cysharp.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public class GameMissionAsamiBody : AsamiBody
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask Interact()
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GameMissionAsamiBody()
        {
            
        }
    }
}
