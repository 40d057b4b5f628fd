namespace Obmelia.PlayScene.Mission.Deliver
{
    // The heroine's satisfaction with the dishes cooked with her: each finished cooking sequence raises her favour
    public class SatisfyManager
    {
        public const int FavorPerCooking = 5;
        public static readonly SatisfyManager instance = new();

        public void EventCookingSequenceUIData()
        {
            var heroine = DataRepositoryManager.Instance.GetCharacterData(MissionHeroine.HouseHeroine);
            if (heroine == null) return;
            heroine.Favor += FavorPerCooking;
            DataRepositoryManager.Instance.UpdateCharacterData(heroine);
        }
    }
}
