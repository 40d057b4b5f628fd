/*
 * Base for buffs that keep one integer contribution per source name and report their sum as Value.
 * For example, sources A=3 and B=2 give 5, and no sources give 0. Add replaces an earlier entry
 * from the same source rather than stacking it, and Remove returns true even for an unknown
 * source.
 */
using System.Collections.Generic;
using System.Linq;
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public abstract class BuffBase: IBuff, IInitializable<BuffID>
    {
        public BuffID _buffID;
        public Dictionary<string, int> _bufferDictionary = new Dictionary<string, int>();

        public abstract string Name { get; }

        public int Value => _bufferDictionary.Sum(x => x.Value);
        public IReadOnlyList<string> Buffers => _bufferDictionary.Keys.ToList();

        public void Init(BuffID buffID)
        {
            _buffID = buffID;
        }

        public virtual bool Add(string buffer, int value)
        {
            _bufferDictionary[buffer] = value;
            return true;
        }

        public virtual bool Remove(string buffer)
        {
            _bufferDictionary.Remove(buffer);
            return true;
        }
    }
}
