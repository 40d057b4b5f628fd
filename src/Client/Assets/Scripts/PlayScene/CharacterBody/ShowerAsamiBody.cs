/*
 * Asami's shower body: Interactable, CanSetDate and CanSetMission are all false, so pointer enter
 * ignores it.
 */
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public class ShowerAsamiBody : AsamiBody
    {
        /// <summary>
        /// Only the getter is overridden; the base setter still writes _interactable, which
        /// UpdateBubble reads.
        /// </summary>
        public override bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => false;
        }
        
        public override bool CanSetDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => false;
        }
        
        public override bool CanSetMission
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ShowerAsamiBody()
        {
            
        }
    }
}
