/*
 * Talk bubble IDs; RootUI.GetTalkObject uses each value's number as its array index.
 */
namespace Obmelia.GameSystem
{
    public enum TalkUICellId { NfB, NgB }
}
