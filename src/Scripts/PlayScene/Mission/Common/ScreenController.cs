using Cysharp.Threading.Tasks;
using Obmelia;
using Obmelia.PlayScene;

namespace PelleTec.UI.Screen
{
    // Switches the play screen: the mission map is the town map, the menu is the play screen without it
    public static class ScreenController
    {
        public static ScreenID Current { get; private set; } = ScreenID.Menu;

        public static void OpenScreen(ScreenID screenID, bool withEffect = true)
        {
            Current = screenID;
            var map = UIManager.Find<MapUI>();
            if (map == null) return;
            if (screenID == ScreenID.MissionMap) map.OpenUI().Forget();
            else if (map.gameObject.activeInHierarchy) map.CloseUI().Forget();
        }
    }
}
