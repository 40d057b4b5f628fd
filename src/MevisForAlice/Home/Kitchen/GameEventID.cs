/*
 * The two kitchen game events: an item used, a mini-game ended.
 */
namespace Obmelia.PlayScene.Home.Kitchen
{
    public enum GameEventID
    {
        OnItemUsed, OnMiniGameEnd,
    }
}
