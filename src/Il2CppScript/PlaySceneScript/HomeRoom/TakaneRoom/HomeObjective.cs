/*
 * One objective's completion flag, which HomeMission sets once its mini-game is cleared.
 */
namespace Obmelia.PlayScene.Home
{
    public class HomeObjective
    {
        public bool IsCompleted;
    }
}
