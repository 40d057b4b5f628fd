namespace Obmelia.PlayScene.Hotel
{
    // The hotel objects' access to the game's core systems
    public class CoreMachine
    {
        /// <summary>
        /// One shared instance. Its time member reads TimeManager.Instance on each access.
        /// </summary>
        public static CoreMachine I { get; } = new();

        public TimeManager time => TimeManager.Instance;
    }
}
