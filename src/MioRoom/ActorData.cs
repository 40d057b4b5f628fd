/*
 * Looks up an actor's localized line from its NPC ID, index and kind of talk.
 */
using Obmelia;

namespace MPack
{
    // An actor's lines (localize keys NPC_<id>_<index>_<talk>)
    public class ActorData
    {
        public enum Talk { OnTouch }

        public readonly NpcID ID;
        public readonly int Index;

        public ActorData(NpcID id, int index) => (ID, Index) = (id, index);

        /// <summary>
        /// For example, index 2 with OnTouch reads the key NPC_&lt;ID&gt;_2_OnTouch.
        /// </summary>
        public string GetTalk(Talk talk) => LocalizeManager.LocalizeText($"NPC_{ID}_{Index}_{talk}");
    }
}
