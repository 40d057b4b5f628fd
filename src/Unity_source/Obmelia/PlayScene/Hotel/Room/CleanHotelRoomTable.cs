namespace Obmelia.PlayScene.MiniGame.CleanTable
{
    // A guest room's table: cleared of what the last guest left before the dish in hand is served on it
    public class CleanHotelRoomTable : CleanTable
    {
        public override string GuideText => "テーブルを片付けて料理を置こう！";
    }
}
