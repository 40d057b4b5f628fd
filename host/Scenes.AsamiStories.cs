using System;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Sinari.Audio;
using Sinari.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // Asami's Sinari stories joined to the event driver: each holds its rooms, Asami's event figure (with her status icons),
    // its sound player and the play overlay (the time UI); their "map" is the play scene, whose first child is the character
    // manager (with Asami's map figure under it, and her story objects). The stories' windows (MiscellaneousCanvas) sit on the
    // play canvas; their two extra scenes (the restaurant place card, the screen cover) are built here by name.
    public static partial class Scenes
    {
        public const string RestaurantScene = "2-s1.752_AsamiSwimming01_Restaurant";

        static partial void BuildAsamiStories(PlayParts parts)
        {
            BuildAsamiHomeStories(parts);
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            var characters = parts.Root.GetComponentInChildren<CharacterManager>(true);
            if (events == null || characters == null) return;
            characters.transform.SetAsFirstSibling();
            var asami = Add<Character>(characters.transform, "AsamiFigure");
            asami.CharacterID = CharacterID.Asami;
            characters.gameObject.AddComponent<AsamiManager>();
            var overlay = parts.Canvas.Find("TimeUI")?.gameObject;
            Add<MiscellaneousCanvas>(parts.Canvas, "MiscellaneousCanvas");
            if (SceneManager.SceneBuilder == (Action<string>)Build)
            {
                var build = SceneManager.SceneBuilder;
                SceneManager.SceneBuilder = name => { if (!SinariScene(name)) build(name); };
            }
            SceneManager.LoadScene(nameof(DontDestroyableSceneMisc), LoadSceneMode.Additive);

            var favor100 = StoryEvent<StoryAsamiFavor100>(events.EventParent, EventID.StoryAsamiFavor100);
            if (favor100 != null)
            {
                SinariEvent(favor100, parts.Root.gameObject, overlay);
                // the player's room: its picture animates; child 0 Asami at the door, child 1 the door closed
                favor100._eventPlayerRoom = Go(favor100.transform, "PlayerRoom");
                favor100._eventPlayerRoom.AddComponent<SpriteAnimation>();
                Go(favor100._eventPlayerRoom.transform, "AsamiAtTheDoor");
                Hidden(favor100._eventPlayerRoom.transform, "DoorClosed");
                favor100._eventSecondFloor = Hidden(favor100.transform, "SecondFloor");
                Add<AsamiSecondFloor>(favor100._eventSecondFloor.transform, "AsamiSecondFloor");
                favor100._doorOpenAudioClip = new AudioClip { name = "DoorOpen" };
                favor100._newObject = Add<AsamiModelRoom>(favor100.transform, "AsamiModelRoom").gameObject;
            }

            var beer = StoryEvent<StoryAsamiBeer>(events.EventParent, EventID.StoryAsamiBeer);
            if (beer == null) return;
            SinariEvent(beer, parts.Root.gameObject, overlay);
            beer._eventKitchen = Hidden(beer.transform, "Kitchen");
            beer._realChair = Go(beer._eventKitchen.transform, "RealChair");
            beer._asami = Hidden(beer._eventKitchen.transform, "Asami");
            beer._beerAsamiParent = Go(beer.transform, "Entrance").transform;
            beer._beerAsami = Add<Animator>(beer.transform, "BeerAsami").gameObject;
            beer._playerStand = Go(beer.transform, "PlayerStand");
            beer._playerStand.AddComponent<SpriteAnimation>();
            beer._playerSit = Hidden(beer.transform, "PlayerSit");
            beer._chair = Go(beer.transform, "Chair");
            beer._doorAudioClip = new AudioClip { name = "Door" };
            beer._aloneBGM = new AudioClip { name = "Alone" };
            beer._pellaBGM = new AudioClip { name = "Pella" };
            // the places: living room, kitchen table, entrance, kitchen door (clicked), kitchen chair, and the rooms the story changes
            var places = new[] { SpotID.Home_LivingRoom, SpotID.Home_Kitchen, SpotID.Home, SpotID.Home_Kitchen, SpotID.Home_Kitchen,
                SpotID.Home_Kitchen, SpotID.Home_LivingRoom, SpotID.Home_SecondFloor, SpotID.Home_Kitchen };
            beer.TargetSpot = new EventSpot[places.Length];
            for (int i = 0; i < places.Length; i++)
            {
                beer.TargetSpot[i] = Add<EventSpot>(beer.transform, $"Spot{i}");
                beer.TargetSpot[i].Location = new SpotLocation { Spot = places[i], Sector = i };
            }
            beer.PlayerSpot = Add<EventSpot>(beer.transform, "PlayerSpot");
            beer.PlayerSpot.Location = new SpotLocation { Spot = places[0], Sector = 0 };
        }

        // Asami's home stories (Scenes.AsamiHomeStories.cs)
        static partial void BuildAsamiHomeStories(PlayParts parts);

        static void SinariEvent(MonoBehaviourEventBase ev, GameObject map, GameObject overlay)
        {
            ev._character = Go(ev.transform, "Character").transform;
            Add<EventCharacter>(ev._character, "Asami");
            ev._soundPlay = ev.gameObject.AddComponent<SoundPlay>();
            ev.Map = map;
            ev.Overlay = overlay;
        }

        // The Sinari stories' extra scenes
        static bool SinariScene(string name)
        {
            switch (name)
            {
                case RestaurantScene:
                    var card = Root("RestaurantCard");
                    card.AddComponent<FadeCanvas>()._group = card.AddComponent<CanvasGroup>();
                    var transition = card.AddComponent<TransitionCanvas>();
                    transition._backGround = Add<Image>(card.transform, "Background");
                    transition._text = Label(card.transform, "Caption", "Next");
                    transition._trgText = Label(card.transform, "Place", "");
                    card.SetActive(true);
                    return true;
                case nameof(DontDestroyableSceneMisc):
                    var misc = Root(nameof(DontDestroyableSceneMisc));
                    misc.AddComponent<DontDestroyableSceneMisc>()._cover = Add<Image>(misc.transform, "Cover");
                    misc.SetActive(true);
                    return true;
            }
            return false;
        }
    }
}
