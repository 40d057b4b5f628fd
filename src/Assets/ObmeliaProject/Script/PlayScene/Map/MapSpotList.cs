using System.Collections.Generic;

namespace Obmelia.PlayScene
{
    // The town map's markers, drawn in a shuffled order
    public class MapSpotList : List<MapSpot>
    {
        // Fisher-Yates shuffle in place
        public void Shuffle()
        {
            for (int i = Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                (this[i], this[j]) = (this[j], this[i]);
            }
        }
    }
}
