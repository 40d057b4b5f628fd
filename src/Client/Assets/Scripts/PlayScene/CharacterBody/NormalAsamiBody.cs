/*
 * Plain Asami body with only an empty constructor; everything else comes from AsamiBody.
 */
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public class NormalAsamiBody : AsamiBody
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NormalAsamiBody()
        {

        }
    }
}
