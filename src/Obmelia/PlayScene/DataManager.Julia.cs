using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Julia's tables: her talks per beach piece, the touch rows of her sunscreen, the insight she gives,
    // the pieces with a one-off talk after the map rework, and the draws that pick what a click does
    public partial class DataManager
    {
        public partial class ObjectData
        {
            public readonly InsightTable Insight = new();
            public readonly JuliaTable Julia = new();
            public readonly MapSpecialTalkTable MapSpecialTalk = new();
        }

        public partial class PlayState
        {
            public readonly RandTable Rand = new();
        }

        public class InsightTable
        {
            public readonly Dictionary<DataID, InsightData> _insights = new()
            {
                { DataID.Julia, new InsightData { ID = (int)DataID.Julia, Mission = MissionID.Julia_Start, Text = "Julia collects the shells the sea brings in." } },
            };

            /// <summary>
            /// An id not in the table gives default(InsightData).
            /// </summary>
            public InsightData Get(DataID id) => _insights.GetValueOrDefault(id);
        }

        public class JuliaTalk
        {
            public List<DialogueData> DialogueData;
        }

        // What one touch of the sunscreen is worth: the affection it takes (Time)
        public class JuliaTouch
        {
            public int Time;
        }

        public class JuliaDialogueTable
        {
            // keyed by the talk kind (JuliaStartTalk / JuliaContinueTalk) plus the touch drawn
            public readonly Dictionary<int, int> _touchAffections = new() { { 10, 0 }, { 11, 10 }, { 12, 20 }, { 20, 5 }, { 21, 15 }, { 22, 30 } };

            /// <summary>
            /// Only textType picks the row; the DataID half of the key is not read. For example, 21
            /// gives Time 15, and an unlisted value such as 13 gives int.MaxValue.
            /// </summary>
            public JuliaTouch Get((DataID id, int textType) key) => new() { Time = _touchAffections.GetValueOrDefault(key.textType, int.MaxValue) };
        }

        public class JuliaTable
        {
            public const string Name = "Julia";
            // the talk of the first meeting with the sunscreen
            public const DataID SunscreenTalk = (DataID)24;

            public readonly Dictionary<DataID, (string text, bool love)[]> _talks = new()
            {
                { DataID.Julia, new[] { ("Oh, it's you again. The sand is burning today.", false), ("Would you put some sunscreen on my back?", true), ("Mm... you're getting good at this.", true) } },
                { DataID.Julia_003, new[] { ("This spot is quieter. I like it.", false), ("Careful with the oil, it's cold!", true) } },
                { SunscreenTalk, new[] { ("You're the one who helped me with the sunscreen last time.", false), ("Let's keep that between us, lover.", true) } },
            };

            public readonly JuliaDialogueTable Dialogue = new();

            // A fresh copy of the lines each time (a talk uses its lines up)
            public JuliaTalk Get(DataID id) => new()
            {
                DialogueData = _talks[id].Select(line => new DialogueData(Name, line.text) { LoveState = line.love }).ToList(),
            };
        }

        public class MapSpecialTalkTable
        {
            public readonly List<int> _ids = new() { (int)DataID.Julia_003 };

            public bool IsInArray(int id) => _ids.Contains(id);
        }

        // Draws one entry by its percent; the drawn entry comes first, the others follow in table order
        public class WeightedRand
        {
            public readonly List<(int index, float percent)> Entries;

            public WeightedRand(params (int index, float percent)[] entries) => Entries = entries.ToList();

            /// <summary>
            /// The percents are relative to their sum and need not total 100.
            /// </summary>
            public List<(int index, float percent)> Randomize()
            {
                // Unity's float Random.Range can return the max itself.
                float roll = Random.Range(0f, Entries.Sum(e => e.percent));
                // A roll equal to the total falls through the loop and lands on the last entry. A
                // zero-percent entry is drawn only in that case.
                int picked = Entries.Count - 1;
                for (int i = 0; i < Entries.Count; i++)
                {
                    if (roll < Entries[i].percent) { picked = i; break; }
                    roll -= Entries[i].percent;
                }
                // For example, with 60/30/10 a roll of 75 passes the first entry, leaves 15 under
                // 30, and returns the 30 entry, then the 60 entry, then the 10 entry. An empty
                // table returns an empty list.
                return Entries.Skip(picked).Take(1).Concat(Entries.Where((_, i) => i != picked)).ToList();
            }
        }

        public class RandTable
        {
            // a new talk, a talk that goes on, or only a look at her
            public readonly WeightedRand JuliaStartTalkRand = new((0, 60f), (2, 30f), ((int)JuliaTextType.JuliaInsight, 10f));
            public readonly WeightedRand JuliaLoveGRand = new((0, 50f), (1, 30f), (2, 20f));
        }
    }
}
