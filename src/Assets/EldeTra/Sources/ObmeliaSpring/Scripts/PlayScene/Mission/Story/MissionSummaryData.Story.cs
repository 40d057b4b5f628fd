namespace Obmelia.PlayScene
{
    public partial class MissionSummaryData
    {
        // The story missions' three lines: title, what happened, where to go
        public string MainText { get => SummaryText; set => SummaryText = value; }
        public string SubText { get => Detail; set => Detail = value; }
        public string Text { get => SubDetail; set => SubDetail = value; }
    }
}
