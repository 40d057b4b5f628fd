/*
 * Mio variant of the non-interactive body; adds only an empty constructor.
 */
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public class CannotInteractMioBody : CannotInteractBodyBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CannotInteractMioBody()
        {
            
        }
    }
}
