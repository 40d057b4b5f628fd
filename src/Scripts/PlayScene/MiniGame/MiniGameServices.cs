using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.MiniGame;
using UnityEngine;

namespace Obmelia.PlayScene.Navigation
{
    // The cover of a mini-game view: clouds that fade or burst open to show the game, and a foreground frame
    public class MiniGameNavView : MonoBehaviour
    {
        [SerializeField] public CanvasGroup _clouds;
        [SerializeField] public GameObject _foreground;

        public async UniTask FadeOutClouds(bool onlyThis = false)
        {
            if (_clouds == null) return;
            _clouds.gameObject.SetActive(true);
            await _clouds.DOFade(0.5f, 0.25f).AsyncWaitForCompletion();
        }

        public async UniTask ExplodeClouds()
        {
            if (_clouds == null) return;
            await DOTween.Sequence().Join(_clouds.DOFade(0f, 0.25f)).Join(_clouds.transform.DOScale(1.5f, 0.25f)).AsyncWaitForCompletion();
            _clouds.transform.localScale = Vector3.one;
        }

        public void SetActiveForeground(bool isActive) { if (_foreground != null) _foreground.SetActive(isActive); }

        public void SetActiveClouds(bool isActive)
        {
            if (_clouds == null) return;
            _clouds.alpha = 1f;
            _clouds.gameObject.SetActive(isActive);
        }
    }
}

namespace Obmelia.PlayScene.Navigation.ViewPoint
{
    // Reacts to each good move of the mini-game being played (a cheer sound), counting them
    public class MiniGameReactionManager
    {
        public static MiniGameReactionManager Instance { get; } = new();

        public MiniGameBase _miniGame;
        public int _performCount;

        public void Init(MiniGameBase miniGame)
        {
            _miniGame = miniGame;
            _performCount = 0;
        }

        public void Perform(MiniGameBase miniGame)
        {
            if (_miniGame != miniGame) Init(miniGame);
            _performCount++;
            AudioManager.Instance.PlaySFX(SEID.SE_MGW_ANSWER_OK0);
        }
    }

    // Animator parameters of the mini-game props
    public static class AnimParameter
    {
        public const string Trigger_Appear = "Appear";
        public const string Trigger_Disappear = "Disappear";
    }

    // The application shell: device feedback (vibration on phones; counted here, PCs have none)
    public class App
    {
        public static App Instance { get; } = new();
        public int _hapticCount;

        public void Haptic() => _hapticCount++;
    }
}

namespace Obmelia.MasterData
{
    // The UI controllers of the scene, found by type
    public static class SingletonBase
    {
        public static T FindUIController<T>() where T : Component => UnityEngine.Object.FindAnyObjectByType<T>(FindObjectsInactive.Include);
    }

    // The gimmick screen that frames a scenario mini-game: shown while the game plays
    public class GimmickUIController : MonoBehaviour
    {
        [SerializeField] public GameObject _panel;
        public MiniGameBase _miniGame;

        public async UniTask ShowAsync(MiniGameBase miniGame)
        {
            _miniGame = miniGame;
            if (_panel != null) _panel.SetActive(true);
            await UniTask.WaitUntil(() => miniGame == null || miniGame._isEnd);
            if (_panel != null) _panel.SetActive(false);
        }
    }
}

namespace Obmelia.Sound
{
    // Plays a sound effect event
    public class SoundLibrary
    {
        public static SoundLibrary Instance { get; } = new();

        public void PostEvent(AudioClip clip) => PlayScene.AudioManager.Instance.PlaySE(clip);
    }
}

namespace Obmelia.PlayScene.MiniGame
{
    public enum StageState { Ready, Bgm, End }

    // The field an arcade mini-game runs on: its stage, effect layer and water gauge
    public partial class MiniGameField
    {
        public readonly MiniGameBase _miniGame;
        public readonly UnityEngine.Events.UnityEvent _bg = new();
        public RectTransform _effectCanvasRT;
        public bool _isGuide;
        public float _fieldMaxWaterAmount = 2f;
        public int CurrentFieldIndexOfWaterTC = 100;

        public MiniGameField(MiniGameBase miniGame)
        {
            _miniGame = miniGame;
            _effectCanvasRT = miniGame._contentRectTransform;
        }

        // The stage of the game: playing (Bgm) while it is the game being played
        public StageState Stage => _miniGame._isEnd ? StageState.End
            : _miniGame.gameObject.activeInHierarchy && MiniGameManager.Instance != null && MiniGameManager.Instance._playingMiniGame == _miniGame._miniGameID ? StageState.Bgm
            : StageState.Ready;

        public bool FsmInStage(StageState state) => Stage == state;
    }

    // Tween helpers of the mini-games
    public static class Extension
    {
        // Runs the action with the value tweened from `from` to `to` (at once)
        public static Tween ActionTo(float from, float to, Action<float> action)
        {
            float value = from;
            return DOTween.To(() => value, x => { value = x; action(x); }, to, 0f);
        }

        // A tween of a plain value: a timed step in a sequence
        public static Tween CreateValue(float from, float to, float duration)
        {
            float value = from;
            return DOTween.To(() => value, x => value = x, to, duration);
        }

        public static Tween ShakePosition(RectTransform target, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut) =>
            target.DOShakePosition(duration, strength, vibrato, randomness, snapping, fadeOut);

        public static Sequence SetPause(this Sequence sequence) => sequence.Pause();

        public static void SetAlpha(this CanvasGroup canvasGroup, float alpha) => canvasGroup.alpha = alpha;
    }

    // Whether the current mini-game goes on: playing, or kept consistent after a move was undone
    public class InGameManager
    {
        public enum GameContinueState { Playing, ConSistency }

        public static InGameManager Instance { get; } = new();
        public GameContinueState State;
        public readonly InGameData InGameModel = new();

        public class InGameData
        {
            // The mini-games that came up (by chance) in this play session
            public readonly HashSet<MiniGameID> OnceInGameMiniGameIDsByGameProbability = new();
        }

        public void Set(GameContinueState state) => State = state;
    }

    // After a game closes, its board is put back for the next time (towel, stains, suitcases ...)
    public class GameRefreshManager
    {
        public static GameRefreshManager Instance { get; } = new();

        public void Refresh_RefreshBackground<T>(T game) where T : IRefreshable => game.Refresh();

        public void Refresh_RefreshBackground<T>(T game, System.Collections.IEnumerable movedKeys) where T : IRefreshable => game.Refresh();
    }

    // The player of the arcade games: alive until the game being played is lost
    public partial class PlayerContents
    {
        public static PlayerContents Ins { get; } = new();

        public bool IsLive => State.Current == null || State.Current._dieCount == 0;

        public void Die() => State.Current?.SetMiniGameFailure();
    }

    public abstract partial class MiniGameBase
    {
        [SerializeField] public Navigation.MiniGameNavView _miniGameNavView;

        // The arcade games (sink, UFO): the player's lives and the game field
        public int _dieCount;
        public MiniGameField _field;
        public MiniGameField _miniGameManager => _field ??= new MiniGameField(this);
        public bool _isShowing => gameObject.activeInHierarchy;
        public bool IsShowing => _isShowing;

        public void GuidePanelShow()
        {
            if (_guideText == null) return;
            _guideText.text = GuideText;
            _guideText.gameObject.SetActive(true);
        }

        // The round starts: the player's input counts from now on
        public void ReadyMiniGameProcess() => Interactable = true;

        public void SetCapability(bool isCapable) => Interactable = isCapable;

        // The opening shot of the game: the board comes in, then settles
        public async UniTask WaitUntilBeginDirecting() => await UniTask.Delay(TimeSpan.FromSeconds(0.25f));

        public async UniTask WaitUntilEndDirecting() => await UniTask.Delay(TimeSpan.FromSeconds(0.25f));

        // The round starts: input is taken from now on
        public void StartProbability()
        {
            Interactable = true;
            InGameManager.Instance.Set(InGameManager.GameContinueState.Playing);
            InGameManager.Instance.InGameModel.OnceInGameMiniGameIDsByGameProbability.Add(_miniGameID);
        }

        // Ends the game with its result (IsClear set by the game)
        public void Calculate() => EndMiniGame(_isClear);

        public void CloseGame() => EndMiniGame(_isClear);

        // The player loses the round
        public void Die() => _dieCount++;

        // Shows or hides the game (scenario mini-games have no slide-in)
        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
            Interactable = isActive;
        }

        // The game runs until it ends (scenario mini-games await it inside Ready)
        public async UniTask MiniGameProcess() => await UniTask.WaitUntil(() => _isEnd);

        // Lets the player see the board before the first move
        public async UniTask PrepareScreen() => await UniTask.Delay(TimeSpan.FromSeconds(0.5f));

        // The goal is met: the game closes as cleared
        public UniTask CloseAsync() => Complete();

        public void PlayOneShotSe(AudioClip clip, float volume = 1f) => AudioManager.Instance.PlaySE(clip);

        public float GenerateRandom(float min, float max) => UnityEngine.Random.Range(min, max);
    }
}

namespace Obmelia.PlayScene.MiniGame
{
    // Sound effects of the mini-games (a played clip can be awaited to its end)
    public static class Sound
    {
        public static async UniTask Play(AudioClip clip, float volume)
        {
            AudioManager.Instance.PlaySE(clip);
            if (clip != null) await UniTask.Delay(TimeSpan.FromSeconds(clip.length));
        }

        public static void Play(string soundName) => AudioManager.Instance.PlaySE(Resources.Load<AudioClip>($"SFX/{soundName}"));

        public static void PlayOneShot(AudioClip clip) => AudioManager.Instance.PlaySE(clip);

        public static class UISound { public static void PlayOneShot(AudioClip clip) => AudioManager.Instance.PlaySE(clip); }

        // Loops the clip while something is held (null stops it)
        public static void OnLoopSfx(AudioClip clip)
        {
            if (clip == null) AudioManager.Instance.SFXStop(nameof(OnLoopSfx));
            else AudioManager.Instance.SFXPlay(nameof(OnLoopSfx), clip, true);
        }
    }
}
