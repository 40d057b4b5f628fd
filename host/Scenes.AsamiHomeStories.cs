/*
 * Builds the home's narration layer under the Home component, then Asami's nap and search stories
 * under the event parent, and stops if either the EventManager or Home is missing. Home's command
 * and character canvases, figures, audio sources, narration label and event picture canvas all
 * become children of one Narration object. Two entries of HomeController.AudioClips1 get named
 * clips, and the HUD's main panel gets a CanvasGroup when it has none. Each story is built only
 * when StoryEvent returns one. HomeStory gives it the shared figures, camera and fade image before
 * its own rooms, stage and music are added.
 */
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Home;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // Asami's home stories (her nap, her search at night): their scene objects under the driver's Events, and the home's
    // narration layer they drive (Main/Spots/Home/Narration: canvases, figures, voices, the event picture canvas)
    public static partial class Scenes
    {
        static partial void BuildAsamiHomeStories(PlayParts parts)
        {
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            var home = parts.Root.GetComponentInChildren<Home>(true);
            if (events == null || home == null) return;
            var layer = Go(home.transform, "Narration").transform;
            // Three command canvases go into one array; the character canvases are assigned one
            // field at a time.
            home.CommandCanvas = new[] { Go(layer, "CommonCommands"), Go(layer, "ActionCommands"), Go(layer, "TalkCommands") };
            home.CharacterCanvas1 = Add<Canvas>(layer, "CharacterCanvas1");
            (home.CharacterCanvas2, home.CharacterCanvas3, home.CharacterCanvas4, home.CharacterCanvas5) =
                (Go(layer, "CharacterCanvas2"), Go(layer, "CharacterCanvas3"), Go(layer, "CharacterCanvas4"), Go(layer, "CharacterCanvas5"));
            home.PlayerCanvas = Go(layer, "PlayerCanvas");
            (home.Character1, home.Character2, home.Character3, home.Character4, home.Character5) =
                (Go(layer, "Character1"), Go(layer, "Character2"), Go(layer, "Character3"), Go(layer, "Character4"), Go(layer, "Character5"));
            home.Heroine1 = Hidden(layer, "Heroine1");
            home._eventLivingRoom = Hidden(layer, "EventLivingRoom");
            home.SE1 = Add<AudioSource>(layer, "SE1");
            home._asamiVoice = Add<AudioSource>(layer, "AsamiVoice");
            home._asamiMoutVoice = Add<AudioSource>(layer, "AsamiMoutVoice");
            home.GachiText = Label(layer, "Gachi", "");
            // The event picture canvas is a nested HomeController type, and its background image,
            // foreground sprite and zoom slider are its own children.
            home.HomeRootCanvas = Add<HomeController.HomeRootCanvas>(layer, "EventPicture");
            home.HomeRootCanvas._commonEventBackgroundImage = Add<Image>(home.HomeRootCanvas.transform, "Background");
            home.HomeRootCanvas._commonEventForegroundSprite = Add<SpriteRenderer>(home.HomeRootCanvas.transform, "Foreground");
            home.HomeRootCanvas._commonEventZoomAmount = Add<Slider>(home.HomeRootCanvas.transform, "Zoom");
            // Only indices 133 and 137 are filled, with clips named Home133 and Home137, and those
            // names are what Look reports when they play.
            foreach (var i in new[] { 133, 137 }) HomeController.AudioClips1[i] = new AudioClip { name = $"Home{i}" };
            var hud = parts.Canvas.GetComponentInChildren<CommonUIManager>(true)?._mainPanel;
            // The CanvasGroup is added only when absent, so a second build doesn't stack another.
            // A missing CommonUIManager leaves hud null and skips this.
            if (hud != null && hud.GetComponent<CanvasGroup>() == null) hud.AddComponent<CanvasGroup>();

            var nap = StoryEvent<StoryAsamiNap>(events.EventParent, EventID.EventAsamiNap);
            if (nap != null)
            {
                // HomeStory runs first so the nap has its figures, camera and fade image before
                // the kitchen parts are attached.
                HomeStory(nap);
                nap._cookingTakaneParent = Go(layer, "KitchenStage").transform;
                // The cooking figure and the pan live under the KitchenStage of the narration
                // layer, not under the story, while the story's three rooms are its own children.
                nap._cookingTakane = Add<CookingTakane>(nap._cookingTakaneParent, "CookingTakane").gameObject;
                nap._realPan = Hidden(nap._cookingTakaneParent, "Pan");
                nap._eventKitchen = Hidden(nap.transform, "EventKitchen");
                nap._eventSecondFloor = Hidden(nap.transform, "EventSecondFloor");
                nap._eventAsamiRoom = Hidden(nap.transform, "EventAsamiRoom");
                nap._bgm = new AudioClip { name = "AsamiNap" };
                nap._doorOpenAudioClip = new AudioClip { name = "DoorOpen" };
            }
            var search = StoryEvent<StoryAsamiSearch>(events.EventParent, EventID.EventAsamiSearch);
            if (search != null)
            {
                HomeStory(search);
                // The search stage sits in the narration layer like the nap's kitchen stage.
                search._searchingAsamiParent = Go(layer, "PlayerRoomStage").transform;
                search._searchingAsami = Go(search._searchingAsamiParent, "SearchingAsami");
                search._searchingAsami.AddComponent<CircleNoiseSurround>(); // her noise ring: the figure's own part, read while she is still hidden
                search._eventPlayerRoom = Hidden(search.transform, "EventPlayerRoom");
                search._bgm = new AudioClip { name = "AsamiSearch" };
            }
        }

        // A home story's figures (speaking as Asami and Takane), its camera and its full-screen image
        static void HomeStory(MonoBehaviourEventBase story)
        {
            // Both heroine figures are children of the story itself.
            story.Heroine1 = Go(story.transform, "Asami");
            story.Heroine2 = Go(story.transform, "Takane");
            // The camera sits on a child of a CameraRig object rather than on the story directly.
            story._camera2 = Add<Camera>(Go(story.transform, "CameraRig").transform, "Camera");
            story._fadeImage = Add<FadeImage>(story.transform, "FadeImage");
        }
    }
}
