using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Shrine.MainSector;
using SH.Data;
using SH.UI;
using UnityEngine;

namespace Obmelia.Host
{
    public static partial class Scenes
    {
        // Yoshiko stands in the shrine's main sector; a click has her talk about the ring she makes
        static partial void BuildYoshikoEvents(PlayParts parts)
        {
            var shrine = NpcSector(parts, "Shrine", "MainSector");
            var yoshiko = Add<ShrineYoshiko>(shrine, "Yoshiko");
            yoshiko._bubble = Go(yoshiko.transform, "Bubble");
            yoshiko._animator = yoshiko.gameObject.AddComponent<Animator>();
            yoshiko._spriteRenderer = yoshiko.gameObject.AddComponent<SpriteRenderer>();
            parts.Manager._managers.Add(yoshiko);

            // Takane's fan repair: the living room scene with the broken fan that the event lights up
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            var fanFix = events != null ? StoryEvent<StoryTakaneFanFix>(events.EventParent, EventID.StoryTakaneFanFix) : null;
            if (fanFix == null) return;
            fanFix._eventLivingRoom = Hidden(fanFix.transform, "LivingRoom");
            fanFix._fanFixTakaneParent = fanFix._eventLivingRoom.transform;
            fanFix._fanFixTakane = Go(fanFix.transform, "FanFixTakane");
            var fan = Add<FanFixHighlightable>(fanFix._eventLivingRoom.transform, "BrokenFan");
            fan._highlight = Hidden(fan.transform, "Highlight");
            fanFix._brokenFan = fan.gameObject;
        }
    }
}
