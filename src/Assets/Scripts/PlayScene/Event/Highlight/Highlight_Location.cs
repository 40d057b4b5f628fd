/*
 * Wraps one MapID, fixed at construction, for RemoveHighlight_MapRange.
 */
namespace Obmelia.PlayScene.Event
{
    // A highlighted map
    public class Highlight_Location
    {
        public readonly MapID MapID;

        public Highlight_Location(MapID mapID) => MapID = mapID;
    }
}
