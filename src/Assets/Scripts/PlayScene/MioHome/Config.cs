namespace Obmelia.PlayScene.Global.Config
{
    // Play settings the spots' animations read
    public class Config
    {
        // Seconds the player's indicator takes to settle at a move point
        public float ChangeMovePointDuration = 0.5f;
    }
}
