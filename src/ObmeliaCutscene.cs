using Cysharp.Threading.Tasks;

// The black bars/fade of a cutscene
public static class ObmeliaCutscene
{
    // Nothing here starts a black fade, so ending one has nothing to wait for
    public static UniTask BlackEnd() => UniTask.CompletedTask;
}
