namespace Obmelia.PlayScene
{
    // A spot object's self-play script: rows of steps (unlock it, bring a character to a point and hold, click it)
    public class LocalAutoPlay
    {
        public ChoiceNode[][] _boolNodes;

        public abstract class ChoiceNode
        {
        }

        public class UnlockNode : ChoiceNode
        {
        }

        public class ClickNode : ChoiceNode
        {
        }

        public class InsertNode : ChoiceNode
        {
            public readonly int PointID, Row, Column;
            public float HoldMin, HoldMax;

            public InsertNode(int pointID, int row, int column)
            {
                PointID = pointID;
                Row = row;
                Column = column;
            }

            // The character stays for a time between the two (seconds)
            public InsertNode HoldUntil(float min, float max)
            {
                HoldMin = min;
                HoldMax = max;
                return this;
            }
        }
    }
}
