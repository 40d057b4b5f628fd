/*
 * Scene kinds the play scene can name: the game menu and the tutorial.
 */
namespace Obmelia.PlayScene
{
    public enum SceneType
    {
        GameMenu,
        Tutorial,
    }
}
