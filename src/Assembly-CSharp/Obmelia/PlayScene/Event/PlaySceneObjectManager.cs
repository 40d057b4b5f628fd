namespace Obmelia.PlayScene.Event
{
    // The props spawned on an event stage
    public class PlaySceneObjectManager
    {
        public static PlaySceneObjectManager Instance { get; } = new();

        public readonly ActiveObjects Activates = new();
    }
}
