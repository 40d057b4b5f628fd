using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public class Takane : Heroine
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Takane()
        {
            
        }
    }
}
