namespace Obmelia.PlayScene
{
    // The numbers the vitality buffs return to when they are removed
    public class HotelWorkBuffModel
    {
        public int _DefaultMaxVitality = HeroineAction.DefaultMaxVitality;
    }
}
