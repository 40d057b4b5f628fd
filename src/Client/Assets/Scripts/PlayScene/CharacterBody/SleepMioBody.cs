/*
 * Mio's sleep body; it builds on SleepBodyBase and adds only an empty constructor.
 */
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public class SleepMioBody : SleepBodyBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SleepMioBody()
        {
            
        }
    }
}
