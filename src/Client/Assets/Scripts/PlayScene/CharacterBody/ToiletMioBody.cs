/*
 * Mio's toilet body; it builds on SleepBodyBase and adds only an empty constructor.
 */
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public class ToiletMioBody : SleepBodyBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToiletMioBody()
        {
            
        }
    }
}
