namespace Obmelia.PlayScene.Hotel.Kitchen
{
    // The floor the hotel stands at: the kitchen's own, or the one above
    public enum FloorID { _0, _1 }
}
