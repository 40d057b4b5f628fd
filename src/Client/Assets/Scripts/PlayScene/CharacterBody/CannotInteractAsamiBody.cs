/*
 * Asami variant of the non-interactive body; adds only an empty constructor.
 */
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public class CannotInteractAsamiBody : CannotInteractBodyBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CannotInteractAsamiBody()
        {
            
        }
    }
}
