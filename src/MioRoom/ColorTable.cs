using Obmelia;
using UnityEngine;

namespace MDorririo
{
    // The light of the scenes at each time of day
    public static class ColorTable
    {
        public static Color ByTime(TimeID time) => time switch
        {
            TimeID.Evening => new Color(1f, 0.8f, 0.7f),
            TimeID.Night or TimeID.LateNight => new Color(0.45f, 0.5f, 0.75f),
            _ => Color.white,
        };
    }
}
