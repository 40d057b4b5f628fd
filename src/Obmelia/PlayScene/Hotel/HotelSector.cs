/*
 * Base for hotel sectors: Init stores the owning Hotel, and the label and floor return fixed
 * placeholder text unless overridden.
 */
namespace Obmelia.PlayScene.Hotel
{
    public abstract partial class HotelSector : Sector, IInitializable<Hotel>
    {
        public Hotel Hotel;

        public readonly string SectorLabel = "Temporary Text";
        public virtual string Floor => "Temporary Text";

        public virtual void Init(Hotel hotel)
        {
            Hotel = hotel;
        }
    }
}
