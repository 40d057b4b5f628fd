namespace Obmelia.PlayScene.Mission.Deliver
{
    // A mission's row of the mission master table
    public abstract class MissionTableEntry
    {
        public MissionID ID;
    }
}
