/*
 * The two states a closable window can be in.
 */
namespace Obmelia.PlayScene
{
    public enum ClosableUIState
    {
        Close,
        Open,
    }
}
