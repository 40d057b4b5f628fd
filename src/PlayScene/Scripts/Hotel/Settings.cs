namespace Obmelia.PlayScene.Hotel
{
    // The hotel's display settings: the parking floor's label, the layer drawn above the fog, the alpha of unfocused sprites
    public class Settings
    {
        public const float PlayerColorUnfocusedAlpha = 0.5f;

        public string ParkingFloor => "B1";
        public string AboveFogLayerName => "AboveFog";
    }
}
