using System.Linq;
using GPM.PlayScene.Event;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // The story events joined to the event driver (EventManager finds them under its Events object): Takane's
    // favour stories (100, 130, 160) and her wish at the shrine, the couple events, the treasure nights, Julia's introduction on the first visit
    // to the beach and her jellyfish talk; the starter that starts them at bedtime or on entering a spot; the
    // windows the introduction shows (Canvas/PlayerUI with the player's name, Canvas/LightHouseUI, the tint).
    public static partial class Scenes
    {
        static partial void BuildStoryEvents(PlayParts parts)
        {
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            if (events == null) return;
            var parent = events.EventParent;

            var favor100 = StoryEvent<StoryTakaneFavor100>(parent, EventID.StoryTakaneFavor100);
            if (favor100 != null) favor100._eventTakaneRoom = Hidden(favor100.transform, "TakaneRoom");
            StoryEvent<StoryTakaneFavor130>(parent, EventID.StoryTakaneFavor130);
            StoryEvent<StoryTakaneFavor160>(parent, EventID.StoryTakaneFavor160);
            var treasure3 = StoryEvent<TreasureEvent01_3>(parent, EventID.TreasureEvent01_3);
            if (treasure3 != null) treasure3._timelyRefreshes = new GameObject[0];
            var treasure4 = StoryEvent<TreasureEvent01_4>(parent, EventID.TreasureEvent01_4);
            if (treasure4 != null) treasure4._eventKitchen = Hidden(treasure4.transform, "Kitchen");
            var treasure6 = StoryEvent<TreasureEvent01_6>(parent, EventID.TreasureEvent01_6);
            if (treasure6 != null) treasure6._timelyRefreshes = new GameObject[0];
            var wish = StoryEvent<Takane_Wish>(parent, EventID.Takane_Wish);
            if (wish != null)
            {
                wish._eventShrine = Hidden(wish.transform, "Shrine");
                wish._shrineEffect = Add<ParticleSystem>(wish._eventShrine.transform, "Effect");
                wish._eventTakaneRoom = Hidden(wish.transform, "TakaneRoom");
                wish._timelyRefreshes = new GameObject[0];
            }
            var mioCouple = StoryEvent<MioCoupleEvent>(parent, EventID.HeroineCoupleEvent_ShioAndMio);
            if (mioCouple != null) mioCouple._animator = mioCouple.gameObject.AddComponent<Animator>();
            var takaneCouple = StoryEvent<TakaneCoupleEvent>(parent, EventID.HeroineCoupleEvent_ShioAndTakane);
            if (takaneCouple != null) takaneCouple._animator = takaneCouple.gameObject.AddComponent<Animator>();
            BuildJuliaEvents(parent);

            // the windows the introduction events open (found by type under the UI root)
            var uiRoot = parts.Root.GetComponentInChildren<UIManager>(true);
            var uiParent = uiRoot != null ? uiRoot.transform : parts.Canvas;
            var player = Add<PlayerUI>(uiParent, "PlayerUI");
            player._nameText = Label(player.transform, "Name", "");
            player.gameObject.SetActive(false);
            var lightHouse = Add<LightHouseUI>(uiParent, "LightHouseUI");
            Label(lightHouse.transform, "Text", "Obmelia Lighthouse");
            lightHouse.gameObject.SetActive(false);
            var tint = Add<InputColorPanel>(uiParent, "ColorPanel");
            tint._image = tint.gameObject.AddComponent<Image>();

            parts.Manager._managers.Add(Add<StoryEventStarter>(parts.Root.transform, "StoryEventStarter"));
        }

        // Julia's events stand apart: they need the beach spot's class (Scenes.StoryEventsJulia.cs)
        static partial void BuildJuliaEvents(Transform parent);

        // An event object under the driver's Events; an ID already taken by another event keeps that one
        static T StoryEvent<T>(Transform parent, EventID id) where T : MonoBehaviourEventBase
        {
            if (parent.GetComponentsInChildren<MonoBehaviourEventBase>(true).Any(e => e.EventID == id)) return null;
            var ev = Add<T>(parent, id.ToString());
            ev.EventID = id;
            return ev;
        }

        static GameObject Hidden(Transform parent, string name)
        {
            var go = Go(parent, name);
            go.SetActive(false);
            return go;
        }
    }
}
