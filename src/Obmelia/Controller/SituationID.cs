namespace Obmelia.Controller
{
    // Moments of a cutscene that the gallery notes
    public enum SituationID { StartWaiting, BackRoom, LapTop_01 }
}
