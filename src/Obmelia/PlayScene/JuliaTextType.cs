namespace Obmelia.PlayScene
{
    // Julia's talk kinds: a talk index that is a multiple of JuliaStartTalk starts her talk anew, JuliaInsight only looks at her;
    // the start/continue values plus a touch index key her touch rows
    public enum JuliaTextType { JuliaInsight = 1, JuliaStartTalk = 10, JuliaContinueTalk = 20 }
}
