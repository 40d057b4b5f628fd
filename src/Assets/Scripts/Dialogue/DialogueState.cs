/*
 * Phases of a dialogue line; DialogueFlow moves on only at End.
 */
namespace Obmelia.PlayScene
{
    public enum DialogueState
    {
        Start,
        Play,
        End,
    }
}
