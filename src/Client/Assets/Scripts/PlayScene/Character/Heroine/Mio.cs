using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public class Mio : Heroine
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mio()
        {
            
        }
    }
}
