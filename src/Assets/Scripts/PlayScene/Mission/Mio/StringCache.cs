/*
 * Pooled StringBuilders: Push clears a builder and stacks it, while Pop hands back the latest one
 * or a new builder when empty.
 */
using System.Collections.Generic;
using System.Text;

namespace Obmelia.PlayScene.Mission
{
    // Builders handed back for reuse
    public static class StringCache
    {
        static readonly Stack<StringBuilder> _pool = new();

        public static void Push(StringBuilder builder) => _pool.Push(builder.Clear());

        public static StringBuilder Pop() => _pool.Count > 0 ? _pool.Pop() : new StringBuilder();
    }
}
