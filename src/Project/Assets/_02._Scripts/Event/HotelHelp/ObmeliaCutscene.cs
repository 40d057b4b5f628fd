using Cysharp.Threading.Tasks;

// The black bars/fade of a cutscene
public static class ObmeliaCutscene
{
    public static bool IsBlack { get; private set; }

    public static void BlackStart() => IsBlack = true;
    public static UniTask BlackEnd()
    {
        IsBlack = false;
        return UniTask.CompletedTask;
    }
}
