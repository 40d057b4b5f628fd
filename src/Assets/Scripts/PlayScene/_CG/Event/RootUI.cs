namespace Obmelia.GameSystem
{
    // The root of the app UI: the screen filter, the header, the player's figure and the map UI (set when the map is open)
    [System.Serializable]
    public class RootUI
    {
        public FilterCanvas _filterCanvas = new();
        public HeaderImage _headerImage = new();
        public Observable<MapUi> _mapUi = new() { _value = new MapUi() };

        public PlayerCharacter GetPlayerCharacter { get; } = new();
    }
}
