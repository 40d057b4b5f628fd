namespace Obmelia.PlayScene
{
    // An insight a beach character can give: who gives it (ID), the mission it belongs to, and its text
    public class InsightData
    {
        /// <summary>
        /// Plain data; InsightDTO.Fill copies these three fields.
        /// </summary>
        public int ID;
        public MissionID Mission;
        public string Text;
    }
}
