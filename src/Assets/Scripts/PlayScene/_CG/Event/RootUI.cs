namespace Obmelia.GameSystem
{
    // The root of the app UI: the screen filter, the header, the player's figure and the map UI (set when the map is open)
    [System.Serializable]
    public class RootUI
    {
        public FilterCanvas _filterCanvas = new();
        public HeaderImage _headerImage = new();
        public Observable<MapUi> _mapUi = new() { _value = new MapUi() };

        public ScenarioAssetCaches _scenarioAssetCaches = new();
        public UnityEngine.GameObject[] _talkObjects = new UnityEngine.GameObject[0];

        public PlayerCharacter GetPlayerCharacter { get; } = new();

        // The talk bubble of that ID (the talk objects are in ID order)
        public UnityEngine.GameObject GetTalkObject(TalkUICellId id) => (int)id < _talkObjects.Length ? _talkObjects[(int)id] : null;
    }
}
