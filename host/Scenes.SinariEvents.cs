using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using PathCreation;
using UnityEngine;

namespace Obmelia.Host
{
    // The wishes at the shrine for Mio and for the player (started on entering the shrine, EventManager's Events)
    public static partial class Scenes
    {
        static partial void BuildSinariEvents(PlayParts parts)
        {
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            if (events == null) return;
            var mio = StoryEvent<Mio_Wish>(events.EventParent, EventID.Mio_Wish);
            if (mio != null)
            {
                (mio._eventShrine, mio._shrineEffect, mio._shrineEffectPathCreator) = WishPlace(mio.transform, "Shrine");
                (mio._eventMioRoom, mio._mioRoomEffect, mio._mioRoomEffectPathCreator) = WishPlace(mio.transform, "MioRoom");
                mio._timelyRefreshes = new GameObject[0];
            }
            var player = StoryEvent<Player_Wish>(events.EventParent, EventID.playerwish);
            if (player != null)
            {
                (player._eventShrine, player._shrineEffect, player._shrineEffectPathCreator) = WishPlace(player.transform, "Shrine");
                player._timelyRefreshes = new GameObject[0];
            }
        }

        // A hidden place of the wish with its effect and the path the effect flies along
        static (GameObject, ParticleSystem, PathCreator) WishPlace(Transform parent, string name)
        {
            var place = Hidden(parent, name);
            var effect = Add<ParticleSystem>(place.transform, "Effect");
            return (place, effect, effect.gameObject.AddComponent<PathCreator>());
        }
    }
}
