namespace Obmelia.PlayScene.Event
{
    // The enemies spawned on an event stage
    public static class EnemyManager
    {
        public static readonly ActiveObjects Activates = new();

        public static void DespawnAll() => Activates.DespawnAll();
    }
}
