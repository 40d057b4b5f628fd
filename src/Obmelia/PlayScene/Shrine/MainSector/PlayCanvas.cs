namespace Obmelia.PlayScene.Shrine.MainSector
{
    // The play scene's canvas: ready once the play scene has finished its start phases.
    public class PlayCanvas : Singleton<PlayCanvas>
    {
        public bool IsReady => PlayManager.Instance != null && PlayManager.Instance.IsReady;
    }
}
