using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia.Host
{
    // The first treasure nights: the kitchen (TreasureEvent01_1) and the beach (TreasureEvent01_2), joined to the event
    // driver; StoryEventStarter plays them at bedtime when the player is at their place (their own conditions)
    public static partial class Scenes
    {
        static partial void BuildTreasureEvents(PlayParts parts)
        {
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            if (events == null) return;
            var kitchen = StoryEvent<TreasureEvent01_1>(events.EventParent, EventID.TreasureEvent01_1);
            if (kitchen != null)
            {
                kitchen._eventKitchen = Hidden(kitchen.transform, "Kitchen");
                kitchen._bgm = new AudioClip { name = "TreasureKitchen" };
            }
            var beach = StoryEvent<TreasureEvent01_2>(events.EventParent, EventID.TreasureEvent01_2);
            if (beach != null)
            {
                beach._eventBeach = Hidden(beach.transform, "Beach");
                beach._timelyRefreshes = new GameObject[0];
            }
        }
    }
}
