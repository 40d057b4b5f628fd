/*
 * Names set points; FromSetpointID returns a member's int position, so In is 0.
 */
namespace Obmelia.PlayScene
{
    public enum SetPointID
    {
        In, Out, BackyardEntry, HotelLeft, HotelRightL, SetPoint09, SetPoint10, SetPoint11,
        SofaStanding, ToTownEntry, TownSetPoint,
    }
}
