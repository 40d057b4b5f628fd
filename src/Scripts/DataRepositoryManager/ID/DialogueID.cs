/*
 * Names dialogue entries; None is value 0, the default of an unset field.
 */
namespace Obmelia.PlayScene
{
    public enum DialogueID
    {
        None, Temp_010, MioMission_021, MioMission_022, MioMission_023, MIS_Talk_G_DishWasher_00, MIS_Talk_G_DishWasher_01, MIS_Talk_G_DishWasher_02,
    }
}
