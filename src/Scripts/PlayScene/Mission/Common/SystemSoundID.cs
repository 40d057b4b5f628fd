/*
 * One enum of sound IDs; Popup1, its only member, has value zero.
 */
namespace PelleTec.UI.Simple
{
    public enum SystemSoundID { Popup1 }
}
