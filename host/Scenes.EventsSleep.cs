using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // Asami asleep (the legacy sleep event, played at bedtime when activated): her body parts to touch under
    // Canvas/AsamiSleep/Pose1 (reachable only while a touch phase enables the raycaster) and the heart gauge
    public static partial class Scenes
    {
        static partial void BuildSleepEvent(PlayParts parts)
        {
            var canvas = Canvas(parts.Canvas, "AsamiSleep");
            var sleep = canvas.gameObject.AddComponent<AsamiSleepEvent_1>();
            sleep.EventID = EventID.Sleeping_Normal;
            var raycaster = canvas.GetComponent<GraphicRaycaster>();
            raycaster.enabled = false;
            sleep._raycasters = new[] { raycaster };
            sleep._timelyRefreshes = new TimelyRefresh[0];
            sleep._canvasGroup = canvas.gameObject.AddComponent<CanvasGroup>();
            sleep._animation1CanvasGroup = Add<CanvasGroup>(canvas, "Pose1");
            sleep._animation2CanvasGroup = Add<CanvasGroup>(canvas, "Pose2");
            sleep._animation2CanvasGroup.alpha = 0f;
            sleep._slider = Add<Slider>(canvas, "Heart");
            sleep._asamiBreatheSource = canvas.gameObject.AddComponent<AudioSource>();
            sleep._heartBeatAudioClip1 = new AudioClip { name = "HeartBeat1" };
            sleep._heartBeatAudioClip2 = new AudioClip { name = "HeartBeat2" };
            sleep._eventObjects = new[] { "Head", "Hand", "Foot" }
                .Select(part => Add<AsamiSleepEvent_1_Object>(sleep._animation1CanvasGroup.transform, part)).ToArray();
        }
    }
}
