/*
 * Names text entries as plain enum values; Clean is 0, the default of an unset field.
 */
namespace Obmelia.PlayScene
{
    public enum TextID
    {
        Clean, CleanDirty, ToClean, Fix, FixFan, ToFix, ToStudy, WatchStar,
        DiscussionOrInspection, KeyWords5, KeyWords14, KeyWords15, MissionTabView_GoToPandit, Mission_TakaneLivingRoomTVMission, Mission_MioSquidPorridgeMission, Mission_TakaneFishbowlMission,
    }
}
