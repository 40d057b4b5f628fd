namespace Obmelia.PlayScene.Hotel
{
    // The hotel happenings the back rooms refresh on
    public static class Events
    {
        // the maintenance keypad (EnterPassword) solved
        public static readonly HotelEvent MaintenanceRemoteControlZapperSolved = new(MiniGameID.Maintenance);
        // the lobby's street elevator repaired
        public static readonly HotelEvent OutdoorElevatorUnlocked = new(GameEvent<MiniGameID>.FinishedElevatorAdjustment);
        // the warehouse cleaned, where the map piece lay
        public static readonly HotelEvent GoldenSpiralMapPieceCollected = new(MiniGameID.HotelWarehouse_Clean);
    }
}
