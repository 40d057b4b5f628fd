using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Mission;
using UnityEngine;

namespace Obmelia.Host
{
    // Mio's mission scenes (kitchen bug start, rabbit food start/end, squid porridge end) joined to the event driver under
    // their missions' event IDs, with the player's and Mio's figures they walk, their message balloon (Canvas/EventBalloon),
    // the name plate and their music. Each scene's objects are hidden children named after its fields.
    public static partial class Scenes
    {
        static partial void BuildGourmetEvents(PlayParts parts)
        {
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            if (events == null) return;
            var stage = Go(events.EventParent, "MioMissionStage").transform;
            var player = Add<global::Player>(stage, "Player");
            Hidden(stage, "Mio").AddComponent<Mio>();
            var balloon = Add<Communicator>(parts.Canvas, "EventBalloon");
            balloon._text = Label(balloon.transform, "Text", "");
            balloon.gameObject.SetActive(false);
            var plate = Go(parts.Canvas, "NamePlate");
            var clips = new[] { new AudioClip { name = "MioHouse" }, new AudioClip { name = "MioRoom" } };
            void Scene<T>(EventID id) where T : MonoBehaviourEventBase
            {
                var ev = SceneEvent<T>(events.EventParent, id);
                foreach (var field in typeof(T).GetFields())
                    if (field.DeclaringType != typeof(T)) continue;
                    else if (field.FieldType == typeof(GameObject)) field.SetValue(ev, Hidden(ev.transform, field.Name.TrimStart('_')));
                    else if (field.FieldType == typeof(GameObject[])) field.SetValue(ev, new[] { Hidden(ev.transform, "Refresh0"), Hidden(ev.transform, "Refresh1") });
                (ev._player, ev.communicator, ev._audioClips, ev._screens.Plate) = (player, balloon, clips, plate);
            }
            Scene<MioKitchenBugStart>(MioKitchenBugMission.StartEvent);
            Scene<MioRabbitFoodStart>(EventID.Mission_Mio_Rabbit_Food_Start);
            Scene<MioRabbitFoodEnd>(EventID.Mission_Mio_Rabbit_Food_Complete);
            Scene<MioSquidPorridgeEnd>(EventID.Mission_Mio_SquidPorridge_End);
        }
    }
}
