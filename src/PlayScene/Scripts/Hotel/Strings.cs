/*
 * Each accessor looks its fixed key up through LocalizeManager anew on every call rather than
 * keeping the text, covering the ladder, parking elevator, coffee machine and password plate
 * lines.
 */
namespace Obmelia.PlayScene.Hotel
{
    // The hotel back rooms' texts (localized by key)
    public static class Strings
    {
        public static string CleanLadderMessage() => LocalizeManager.LocalizeText("HOTEL_CLEAN_LADDER");
        public static string ParkingElevatorTitle() => LocalizeManager.LocalizeText("HOTEL_PARKING_ELEVATOR");
        public static string RefillCoffeeMachineMessage() => LocalizeManager.LocalizeText("HOTEL_REFILL_COFFEE_MACHINE");
        public static string SolvePasswordPlateMessage() => LocalizeManager.LocalizeText("HOTEL_SOLVE_PASSWORD_PLATE");
    }
}
