
/*
 * Living-room cleaning mini-game that reuses CleanSunbed, changing only its name, game type and
 * guide text.
 */
namespace Obmelia.PlayScene.MiniGame.CleanSunBed
{
    public class CleanLivingRoomFloor : CleanSunbed
    {
        public override string Name => "LivingRoom";
        public override MiniGameType Type => MiniGameType.LivingRoom;
        public override string GuideText => GetText("テーブルを片付け、床のゴミを集める");
    }
}
