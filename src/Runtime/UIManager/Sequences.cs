using DG.Tweening;

public static class Sequences
{
    // A new sequence that waits paused until the caller plays it
    public static Sequence GetManagedSequence() => DOTween.Sequence().Pause();
}
