/*
 * Two play scene states: the main play and a running event.
 */
namespace Obmelia.GameSystem
{
    public enum PlaySceneState { Main, Event }
}
