using UnityEngine;
using Obmelia.PlayScene.Hotel.StaffRoom;
using Obmelia.PlayScene.Hotel.Warehouse;

namespace Obmelia.PlayScene.Hotel
{
    // The play scene's parts as the hotel back rooms reach them
    public static class PlayScene
    {
        public static class PeriodObject
        {
            // The time slot of the play: the clock's once it runs, else the saved one (objects are set up before the clock reads the save)
            public static TimeID CurrentPeriod =>
                TimeManager.Instance != null && TimeManager.Instance.CurrentTime != TimeID.None ? TimeManager.Instance.CurrentTime : DataRepositoryManager.Instance.GetTimeData().Time;
        }

        public static readonly Settings Settings = new();
        public static CameraController CameraController => CameraController.Instance;
        public static Board.HotelMain HotelMain => Object.FindObjectOfType<Board.HotelMain>(true);
        public static SpriteRenderer BackCrop => HotelMain != null ? HotelMain.BackCrop : null;

        // A chore still waits while its object's mini-game has not been cleared
        public static bool RequireToRefillCoffeeMachine => IsWaiting(Object.FindObjectOfType<CoffeeMachine>(true));
        public static bool RequireToSolvePasswordPlate => IsWaiting(Object.FindObjectOfType<PasswordPlate>(true));

        static bool IsWaiting(SpotObject spotObject) =>
            spotObject != null && MiniGameManager.Instance != null && !MiniGameManager.Instance.IsPassing(spotObject._workMiniGameID);
    }
}
