/*
 * Names the spine animations a standing picture can play.
 */
namespace PelleTec.UI.Simple
{
    public enum SpineSpriteSkeletonAnimationID { None, Common_ScreenEffect, Hotel_RamielHoldingMop_Idle_1 }
}
