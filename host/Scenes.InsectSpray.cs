using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Ride;
using Sinari.UI;
using UnityEngine;

namespace Obmelia.Host
{
    // Asami's insect-spray story on the beach: its beach scene (Asami in swimwear first), the mister that waits at the
    // map's top right, the sunlit objects it refreshes; its places: Asami's place, where she stood, where she goes after.
    // The map holds the people's default places (Asami's on the beach) and the park's game UI (RidePark).
    public static partial class Scenes
    {
        static partial void BuildInsectSpray(PlayParts parts)
        {
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            if (events == null) return;
            var ev = StoryEvent<StartInsectSprayGet>(events.EventParent, EventID.StartInsectSprayGet);
            if (ev == null) return;
            SinariEvent(ev, parts.Root, parts.Canvas.Find("TimeUI")?.gameObject);
            var figure = ev._character.GetChild(0).gameObject;
            figure.SetActive(false);
            figure.AddComponent<Animator>();
            figure.AddComponent<LocationData>();
            figure.GetComponent<EventCharacter>().SpriteChangeLib.CoordinateKeys.Add("ChainMan");
            ev._eventBeach = Hidden(ev.transform, "Beach");
            Go(ev._eventBeach.transform, "AsamiSwimming");
            Go(ev._eventBeach.transform, "Parasol");
            ev._mister = Go(ev.transform, "Mister");
            ev._timelyRefreshes = new[] { Hidden(ev.transform, "Sunlight") };
            ev.TargetSpot = new EventSpot[3];
            for (int i = 0; i < 3; i++)
            {
                ev.TargetSpot[i] = Add<EventSpot>(ev.transform, $"Spot{i}");
                ev.TargetSpot[i].Location = new SpotLocation { Spot = SpotID.Beach, Sector = i, CharacterID = i == 1 ? CharacterID.Asami : CharacterID.None };
            }
            var order = parts.Root.GetComponent<CharacterDefaultPosOrder>();
            if (order == null) order = parts.Root.AddComponent<CharacterDefaultPosOrder>();
            order.Sectors.Add(0);
            order.InitPeopleDefaultPos.Add(new() { new CharacterDefaultPos { TargetCharacter = CharacterID.Asami, TargetSpot = ev.TargetSpot[1] } });
            if (parts.Root.GetComponentInChildren<RidePark>(true) == null) Add<RidePark>(parts.Root.transform, "RidePark");
        }
    }
}
