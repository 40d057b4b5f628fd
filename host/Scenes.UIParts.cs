using Obmelia.PlayScene;
using Obmelia.PlayScene.Home.LivingRoom;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // The UI parts the other windows hold: the title menu's general click and hover sounds and its zoom on hover,
    // the frame counter on the play canvas, the stars of the watering pot's guide, the living room's window that fades to
    // the picture of each time of day.
    public static partial class Scenes
    {
        static partial void BuildTitleParts(Transform menu)
        {
            foreach (var button in menu.GetComponentsInChildren<TitleScene.TitleButton>(true))
            {
                button.gameObject.AddComponent<GeneralClickSoundPlayer>()._soundID = GeneralSoundID.Click;
                button.gameObject.AddComponent<GeneralHoverSoundPlayer>()._soundID = GeneralSoundID.Hover;
                var zoom = button.gameObject.AddComponent<ZoomableUI>();
                zoom._rectTransform = button.GetComponent<RectTransform>();
                (zoom._scale, zoom._duration) = (1.1f, 0.2f);
            }
        }

        static void UIParts(PlayParts parts)
        {
            var frameText = Add<FrameText>(parts.Canvas, "FrameText");
            frameText._text = frameText.gameObject.AddComponent<Text>();

            var guide = parts.Canvas.Find("MiniGames/WateringPot/Content/Guide");
            if (guide != null)
            {
                var stars = guide.gameObject.AddComponent<MiniGameGuideUI>();
                (stars._star1, stars._star2, stars._star3) = (Add<Image>(guide, "Star1"), Add<Image>(guide, "Star2"), Add<Image>(guide, "Star3"));
            }

            var livingRoom = parts.Root.GetComponentInChildren<HomeLivingRoom>(true);
            if (livingRoom == null) return;
            var window = Add<FadeTimelyRefresh>(livingRoom.transform, "Window");
            window._spriteRenderer = window.gameObject.AddComponent<SpriteRenderer>();
            window._swapSpriteRenderer = Add<SpriteRenderer>(window.transform, "Swap");
            window._timeSprites = new SerializedDictionary<TimeID, Sprite>();
            foreach (TimeID time in System.Enum.GetValues(typeof(TimeID))) window._timeSprites[time] = new Sprite { name = "Window" + time };
        }
    }
}
