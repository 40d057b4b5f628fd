namespace Obmelia.PlayScene
{
    public partial class SpotObject
    {
        // The sector the object stands in, and who uses it there
        public Sector Parent => GetComponentInParent<Sector>(true);
        public Hotel.HotelPlayer Owner;
    }
}
