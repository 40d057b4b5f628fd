namespace Obmelia.PlayScene
{
    // The insight box as the player sees it: the insight can be got while its mission runs, else the box stays empty
    public class InsightDTO : PopupBoard.IBoxContent<InsightData>
    {
        public int ID;
        public MissionID Mission;
        public string Text;
        public InsightType Type;

        public void Fill(InsightData data)
        {
            // Type is set before the null check, so null data resets Type to None but keeps the
            // ID, Mission and Text of the last fill.
            Type = data != null && MissionManager.IsRunning(data.Mission) ? InsightType.Get : InsightType.None;
            if (data == null) return;
            ID = data.ID;
            Mission = data.Mission;
            Text = data.Text;
        }
    }
}
