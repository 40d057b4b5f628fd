/*
 * Abstract base for bodies that can't be used: Interactable, CanSetDate and CanSetMission are
 * fixed to false, and the half-body name drops the _Fullbody suffix.
 */
using Cysharp.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public abstract class CannotInteractBodyBase : CharacterBodyBase
    {
        /// <summary>
        /// Heroine.OnPointerEnter checks this getter, so hovering over such a body does nothing.
        /// </summary>
        public override bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => false;
        }
        
        public override string HalfBodyName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => $"Ho_{AssetUtil.GetCharacterAssetName(CharacterID)}";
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
        
        /// <summary>
        /// Returns the base result unchanged in both cases.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool SetBubble(CharacterBubbleType type)
        {
            if (base.SetBubble(type) == false) return false;
            
            return true;
        }
    }
}
