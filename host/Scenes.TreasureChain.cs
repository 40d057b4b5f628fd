/*
 * Wires five treasure-night story events into the play scene. It finds the EventManager under the
 * scene root, creates each event under its EventParent through StoryEvent, and fills the event's
 * fields with newly built objects. A null from StoryEvent skips only that event's block, so the
 * five blocks stand apart. Four of the events take their scene object from TreasureStage, which
 * also sets the event's wis. Their players, fox and effects are parented under that object.
 */
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia.Host
{
    // The treasure nights after the first (TreasureEvent01_5 at the shrine, TreasureEvent02_1..4 on the shrine and garden
    // stages): joined to the event driver with their stages; none has a start marker or a caller in the first commit, so
    // StoryEventStarter never plays them (README)
    public static partial class Scenes
    {
        static partial void BuildTreasureChain(PlayParts parts)
        {
            // The true argument includes inactive objects, which matters because Root builds the
            // scene root inactive and this search runs before it is switched on.
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            // Without an event driver there is no EventParent to hang events on, so all five
            // events are skipped.
            if (events == null) return;
            var parent = events.EventParent;

            var night5 = StoryEvent<TreasureEvent01_5>(parent, EventID.TreasureEvent01_5);
            if (night5 != null)
            {
                // The shrine here is made with Go rather than through TreasureStage or Hidden like
                // the other nights' scene objects, and the player sits directly under it.
                night5._eventShrine = Go(night5.transform, "Shrine");
                night5._player = Go(night5._eventShrine.transform, "Player");
            }
            var shine = StoryEvent<TreasureEvent02_1>(parent, EventID.TreasureEvent02_1);
            if (shine != null)
            {
                shine._eventShrine = TreasureStage(shine, "Shrine");
                // wip, wiq and wir hold Transforms, so each new object's transform is stored
                // rather than the object.
                shine.wip = Go(shine.transform, "Fires").transform;
                shine.wiq = Go(shine.transform, "Trees").transform;
                shine.wir = Go(shine.transform, "Blocks").transform;
            }
            var fox = StoryEvent<TreasureEvent02_2>(parent, EventID.TreasureEvent02_2);
            if (fox != null)
            {
                fox._eventShrine = TreasureStage(fox, "Shrine");
                fox._standPlayer = Go(fox._eventShrine.transform, "StandPlayer");
                fox._itemPlayer = Go(fox._eventShrine.transform, "ItemPlayer");
                fox._fox = Go(fox._eventShrine.transform, "Fox");
                // Both effects are children of the fox, so they move and hide with it.
                fox._foxCloudEffect = Add<ParticleSystem>(fox._fox.transform, "Cloud");
                fox._foxMagicEffect = Add<ParticleSystem>(fox._fox.transform, "Magic");
                fox._blingEffects = new[] { Add<ParticleSystem>(fox._eventShrine.transform, "Bling") };
                // An empty array gives this event no timely-refresh objects while leaving the
                // field set.
                fox._timelyRefreshes = new GameObject[0];
            }
            var garden = StoryEvent<TreasureEvent02_3>(parent, EventID.TreasureEvent02_3);
            if (garden != null)
            {
                garden._eventPlayerHome = TreasureStage(garden, "PlayerHome");
                garden._fox = Go(garden._eventPlayerHome.transform, "Fox");
                garden._foxCloudEffect = Add<ParticleSystem>(garden._fox.transform, "Cloud");
            }
            var ema = StoryEvent<TreasureEvent02_4>(parent, EventID.TreasureEvent02_4);
            if (ema != null)
            {
                ema._eventShrine = TreasureStage(ema, "Shrine");
                ema._emptyEma = Go(ema._eventShrine.transform, "EmptyEma");
                ema._timelyRefreshes = new GameObject[0];
            }
        }

        // The event's stage (wis) holding its scene object, hidden until the night comes
        static GameObject TreasureStage(MonoBehaviourEventBase ev, string name)
        {
            // Each call builds a fresh Stage child under the event and stores it in that event's
            // wis. It then returns the named object made under it with Hidden. Callers hang their
            // children on the returned object, so for the fox night Stage/Shrine holds
            // StandPlayer, ItemPlayer and Fox.
            ev.wis = Go(ev.transform, "Stage");
            return Hidden(ev.wis.transform, name);
        }
    }
}
