namespace Obmelia.PlayScene.CharacterPattern
{
    // Whether a heroine in bed is up: she sleeps through the night and wakes with the morning
    public static class ComSc_HeroineBodyMove
    {
        public static bool WakeCheck() => TimeManager.CurrentTimeID != TimeID.Night;
    }
}
