using System;
using Com.LuisPedroFonseca.ProCamera2D;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Event;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // The home as Asami's home stories (StoryAsamiNap, StoryAsamiSearch) drive it: the Home spot (Instance) with its
    // narration layer (Home.Narration.cs), and the kinds the stories name
    public static class HomeController
    {
        public static Home.Home Instance =>
            SpotManager.Instance != null && SpotManager.Instance._spots.TryGetValue(SpotID.Home, out var home) ? home as Home.Home : null;

        public enum VideoKind { None, NightDay }

        // The command canvases after the common one (CommandDefinition.CommandCanvasCount in all)
        public enum ActionCommandKind { Common, ActionCommands, TalkCommands }

        // The home's sound effects, by number (filled by the scene)
        public static AudioClip[] AudioClips1 = new AudioClip[140];

        // The canvas the stories show their event pictures on
        public class HomeRootCanvas : MonoBehaviour
        {
            public const float EventZoomFactor = 0.2f;

            [SerializeField] public Image _commonEventBackgroundImage;
            [SerializeField] public SpriteRenderer _commonEventForegroundSprite;
            [SerializeField] public Slider _commonEventZoomAmount;
        }
    }

    // The play scene as the home stories call it: the camera, the HUD, the stories' music and sounds
    public class PlaySceneController
    {
        public static PlaySceneController Instance { get; } = new();

        public static ProCamera2D ProCamera => ProCamera2D.Instance;

        // The voices of the home's heroine: Asami's, and hers with the player's name in her mouth
        public enum AudioType { Asami, AsamiMout }

        // The play scene's HUD (it fades out while a story holds the screen)
        public GameObject GameUI => CommonUIManager.Instance != null ? CommonUIManager.Instance._mainPanel : null;

        AudioClip _dmw;

        // The story's own music over the scene
        public void PlayDMW(AudioClip clip, bool isLoop)
        {
            StopDMW();
            _dmw = clip;
            if (clip != null) SoundManager.Instance.PlayBGM(clip, loop: isLoop).Forget();
        }

        public void StopDMW()
        {
            if (_dmw != null) SoundManager.Instance.Stop(SoundType.BGM, _dmw);
            _dmw = null;
        }

        public void PlaySE1(AudioClip clip) => SoundManager.Instance.PlayOneShot(clip);

        // A story changes the home's state
        public UniTask UpdateState(MonoBehaviourEventBase ev, Func<Home.Home, UniTask> update) =>
            HomeController.Instance != null ? update(HomeController.Instance) : UniTask.CompletedTask;
    }
}
