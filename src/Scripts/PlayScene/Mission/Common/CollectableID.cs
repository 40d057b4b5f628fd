using Obmelia;
using Obmelia.PlayScene;

namespace PelleTec.Util.Puzzle
{
    // What a mission detection finished on: a spot's mini-game or a mini-game
    public readonly struct CollectableID
    {
        public readonly SpotID SpotID;
        public readonly MiniGameID MiniGameID;

        public CollectableID(SpotID spotID, MiniGameID miniGameID) => (SpotID, MiniGameID) = (spotID, miniGameID);
    }
}
