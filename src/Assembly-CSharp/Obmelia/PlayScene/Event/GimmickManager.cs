namespace Obmelia.PlayScene.Event
{
    // The gimmicks spawned on an event stage
    public class GimmickManager
    {
        public static GimmickManager Instance { get; } = new();

        public readonly ActiveObjects Activates = new();
    }
}
