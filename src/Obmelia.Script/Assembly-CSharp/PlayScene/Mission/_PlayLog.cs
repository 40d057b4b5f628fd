using System.Collections.Generic;

namespace Obmelia.PlayScene.Mission
{
    // Asami's story record: her mission events in the order they play, and the danmaku games played
    public static class _PlayLog
    {
        public static readonly List<EventID> AsamiEvent = new()
        {
            EventID.Mission_Asami_Borrow_Money_Prev, EventID.Mission_Asami_Borrow_Money_Start, EventID.Mission_Asami_Borrow_Money_End,
            EventID.Mission_Asami_Danmaku_Game_Prev, EventID.Mission_Asami_Danmaku_Game_Start, EventID.Mission_Asami_Danmaku_Game_End,
        };

        public static int DanmakuIndex;
    }
}
