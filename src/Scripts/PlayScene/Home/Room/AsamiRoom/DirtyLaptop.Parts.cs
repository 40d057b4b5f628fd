using System;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    public partial class DirtyLaptop
    {
        // The laptop waits for its Wi-Fi fix until the FixLaptop mini-game is cleared
        public bool NeedClean => !MiniGameManager.Instance.IsPassing(MiniGameID.AsamiRoomRedDot__FixLaptop);

        // What the laptop calls when it is hidden
        public Action _hided => Hide;
    }
}
