/*
 * Heroine subclass for Takane with an empty constructor; all behaviour comes from Heroine.
 */
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public partial class Takane : Heroine
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Takane()
        {
            
        }
    }
}
