/*
 * Plain Mio body with only an empty constructor; everything else comes from MioBody.
 */
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public class NormalMioBody : MioBody
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NormalMioBody()
        {

        }
    }
}
