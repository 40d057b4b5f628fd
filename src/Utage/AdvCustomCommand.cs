/*
 * Adds to every custom command an equality test against a send-message command; it casts the
 * argument to AdvCommand and defers to that overload of Equals.
 */
using UnityEngine;

namespace Utage
{
    //メッセージで自分に渡されたものとぴったり同じかチェック
    public abstract partial class AdvCustomCommand : AdvCommand, System.IEquatable<AdvCommandSendMessage>
    {
        public bool Equals(AdvCommandSendMessage other)
        {
            return Equals((AdvCommand)other);
        }
    }
}
