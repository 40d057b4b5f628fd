using System.Collections.Generic;

namespace Obmelia.PlayScene.Home
{
    // The home's part of the player's data.
    public class HomeUserData
    {
        // The day's time as the home's seasonal tags: morning = spring, noon and afternoon = summer, evening = autumn, night.
        public TimeID CurrentTime => TimeManager.CurrentTimeID switch
        {
            TimeID.Morning => TimeID.SpringTime,
            TimeID.Noon or TimeID.Afternoon => TimeID.SummerTime,
            TimeID.Evening => TimeID.AutumnTime,
            _ => TimeID.NightTime,
        };

        public HomeMission CurrentMission { get; } = new();

        // Per room, the spots that can be used (the Takane room's pot until it is watered).
        public Dictionary<RoomID, HomeRoomData> Home { get; } = new()
        {
            { RoomID.TakaneRoom, new HomeRoomData { Spots = { { SpotID.Pot, new HomeSpotData { Interactable = true } } } } },
        };
    }
}
