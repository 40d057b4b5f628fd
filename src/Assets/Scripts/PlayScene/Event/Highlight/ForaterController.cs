namespace Obmelia.PlayScene.Event
{
    // The hair the player's figure wears in the event scenes (night scenes let it down)
    public static class ForaterController
    {
        public static Hair CurrentHair = Hair.Day;

        public static void SwitchHair(Hair hair) => CurrentHair = hair;
    }
}
