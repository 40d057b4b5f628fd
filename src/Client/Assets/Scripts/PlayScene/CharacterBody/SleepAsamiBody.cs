/*
 * Asami's sleep body; it builds on SleepBodyBase and adds only an empty constructor.
 */
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public class SleepAsamiBody : SleepBodyBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SleepAsamiBody()
        {
            
        }
    }
}
