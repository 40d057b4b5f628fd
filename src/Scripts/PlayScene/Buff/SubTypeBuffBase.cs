/*
 * Base for buffs whose per-source entries each carry an integer sub-type, so one buff tracks
 * several categories at once. Add stores a SubTypeBuffData under the source name and replaces any
 * earlier entry for that source. Value(type) sums only the entries with a matching Type. For
 * example, A=(1,3), B=(1,2) and C=(2,4) give Value(1)=5, Value(2)=4 and Value(3)=0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public struct SubTypeBuffData
    {
        public int Type;
        public int Value;

        public SubTypeBuffData(int type, int value)
        {
            Type = type;
            Value = value;
        }
    }
    public abstract class SubTypeBuffBase: ISubTypeBuff, IInitializable<BuffID>
    {
        public BuffID _buffID;
        public Dictionary<string, SubTypeBuffData> _bufferDictionary = new Dictionary<string, SubTypeBuffData>();

        /// <summary>
        /// Each subclass supplies a display name per sub-type.
        /// </summary>
        public abstract string Name(int type);

        public int Value(int type)
        {
            return _bufferDictionary.Where(x=> x.Value.Type == type).Sum(x => x.Value.Value);
        }

        public IReadOnlyList<string> Buffers => _bufferDictionary.Keys.ToList();
        
        public void Init(BuffID buffID)
        {
            _buffID = buffID;
        }

        public virtual bool Add(string buffer, SubTypeBuffData data)
        {
            _bufferDictionary[buffer] = data;
            return true;
        }

        public virtual bool Remove(string buffer)
        {
            _bufferDictionary.Remove(buffer);
            return true;
        }
    }
}
