using Com.LuisPedroFonseca.ProCamera2D;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // The events the player is led to by highlights: meeting Yoshiko (day 21), her ring (day 22) and Takane's morning
    // yoga at the shrine. Each has its scene objects and its wait-complete button (on its stage, shown when the event's
    // scenes have loaded and it waits for the player); the event spot they light up stands
    // on the town map; the starter (a play manager) activates them as the time and the place come.
    public static partial class Scenes
    {
        static partial void BuildYoshikoStories(PlayParts parts)
        {
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            if (events == null) return;
            var parent = events.EventParent;

            var meet = StoryEvent<FirstMeetYoshiko>(parent, EventID.FirstMeetYoshiko);
            if (meet != null)
            {
                meet._eventShrine = Hidden(meet.transform, "Shrine");
                meet._timelyRefreshes = new[] { Go(meet._eventShrine.transform, "Farm") };
                meet._waitCompleteButton = Add<Button>(meet._eventShrine.transform, "Complete").gameObject;
            }
            var ring = StoryEvent<YoshikoGiveRing>(parent, EventID.YoshikoGiveRing);
            if (ring != null)
            {
                ring._eventField = Hidden(ring.transform, "Field");
                Go(ring._eventField.transform, "<old>");
                Go(ring._eventField.transform, "<new>");
                ring._eventField.AddComponent<TimeSkip>();
                ring._yoshiko = Go(ring.transform, "Yoshiko");
                ring._waitCompleteButton = Add<Button>(ring._eventField.transform, "Complete").gameObject;
            }
            var yoga = StoryEvent<StoryTakaneYoga>(parent, EventID.StoryTakaneYoga);
            if (yoga != null)
            {
                yoga._yogaTakaneParent = yoga.transform;
                yoga._yogaTakane = Go(yoga.transform, "YogaTakane");
                yoga._eventLivingRoom = Hidden(yoga.transform, "LivingRoom");
                yoga._waitCompleteButton = Add<Button>(yoga._eventLivingRoom.transform, "Complete").gameObject;
            }

            var camera = parts.Root.GetComponentInChildren<ProCamera2D>(true);
            if (camera != null && camera.GetComponent<ProCamera2DShake>() == null) camera.gameObject.AddComponent<ProCamera2DShake>();

            var map = parts.Root.GetComponentInChildren<MapUI>(true);
            var marker = Add<EventSpotMarker>(map != null ? map.transform : parts.Canvas, "EventSpot");
            marker._highlight = Hidden(marker.transform, "Highlight");
            parts.Manager._managers.Add(Add<HighlightEventStarter>(parts.Root.transform, "HighlightEvents"));
        }
    }
}
