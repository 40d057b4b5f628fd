using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia.Host
{
    // Julia's introduction on the first visit to the beach and her jellyfish talk at a later bedtime
    public static partial class Scenes
    {
        static partial void BuildJuliaEvents(Transform parent)
        {
            var julia = StoryEvent<JuliaIntroduction>(parent, EventID.JULIA_STARTED);
            if (julia != null) julia._eventBeach = Hidden(julia.transform, "Beach");
            var jellyfish = StoryEvent<JuliaJellyFishTalk>(parent, EventID.JULIA_JELLYFISH_TALK);
            if (jellyfish != null) jellyfish._eventKitchen = Hidden(jellyfish.transform, "Kitchen");
        }
    }
}
