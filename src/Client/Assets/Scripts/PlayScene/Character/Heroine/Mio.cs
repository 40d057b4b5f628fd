/*
 * Heroine subclass for Mio with an empty constructor; all behaviour comes from Heroine.
 */
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public partial class Mio : Heroine
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mio()
        {
            
        }
    }
}
