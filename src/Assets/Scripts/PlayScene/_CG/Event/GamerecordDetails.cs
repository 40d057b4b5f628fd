namespace Obmelia.GameSystem
{
    // One record of the player's game records (a best value kept by its ID)
    public class GamerecordDetails
    {
        public int Id;
        public int Value;
    }
}
