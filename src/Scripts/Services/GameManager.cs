using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia;
using Obmelia.PlayScene;
using UnityEngine;
using Object = UnityEngine.Object;

// Game-wide services reached from everywhere: saving, special events, intro flags, today's results,
// the sound/timer helpers, prefab loading and the fishing level table.
public class GameManager : Singleton<GameManager>
{
    public class SFXPlayer
    {
        public void PlaySFXUnimportant(AudioClip clip) => AudioManager.Instance.PlaySE(clip);
    }

    // Time left in the running timed game; mistakes cost time.
    public class Timer
    {
        public float RemainTime;
        public void SpendRemainTime(float seconds) => RemainTime = Mathf.Max(0f, RemainTime - seconds);
    }

    // Which intro scenes were played and the flags set while playing them.
    public class IntroFlags
    {
        public readonly HashSet<int> _played = new();
        public readonly Dictionary<(int intro, int flag), int> _flags = new();

        public bool GetIFlag(int intro, int flag) => _flags.TryGetValue((intro, flag), out var value) && value != 0;
        public void SetIFlag(int intro, int flag, int value = 1) => _flags[(intro, flag)] = value;
        public bool IsNeedPlay(int intro) => !_played.Contains(intro);
        public void PlayIntro(int intro) => _played.Add(intro);
    }

    public class TotalData
    {
        public IntroFlags IntroChecker { get; } = new();
    }

    public class TodayData
    {
        public bool IsTodayGameClear(MiniGameID miniGameID) =>
            DataRepositoryManager.Instance.GetMiniGameData(miniGameID)?.IsComplete ?? false;

        // Something happens at home today (an activated event waits).
        public bool IsTodayHappening => EventManager.Instance != null && EventManager.Instance.ActivateEvents.Count > 0;
    }

    // This build shows no advertising; the calls only keep the requested state.
    public class LocalSettings
    {
        public bool IsAdBannerShown { get; private set; }
        public UniTask ShowAdBanner() { IsAdBannerShown = true; return UniTask.CompletedTask; }
        public UniTask HideAdBanner() { IsAdBannerShown = false; return UniTask.CompletedTask; }
    }

    public class Resource
    {
        public async UniTask<T> Generate<T>(string path, Transform parent) where T : Component
        {
            var prefab = Resources.Load<T>(path);
            var instance = prefab != null ? Object.Instantiate(prefab, parent) : new GameObject(path).AddComponent<T>();
            if (parent != null) instance.transform.SetParent(parent, false);
            await UniTask.CompletedTask;
            return instance;
        }
    }

    // Fishing sector thresholds per fishing skill level: the daily clears expected, the cap, and the count per clear.
    public class FishingLevelEffect
    {
        public int StdClearCount;
        public int MaxClearCount;
        public int ReqForClearCount;

        public FishingLevelEffect(int std, int max, int req)
        {
            StdClearCount = std;
            MaxClearCount = max;
            ReqForClearCount = req;
        }
    }

    public class Sharing
    {
        public readonly List<FishingLevelEffect> GlobalFishingLevelEffects = new()
        {
            new(3, 5, 3), new(4, 6, 3), new(5, 8, 2), new(6, 10, 2),
        };
    }

    // The player character in the play scene: where it is, what it is doing, and its affection with the NPC it talks to.
    public class PlayCharacter
    {
        public class AffectionData
        {
            public int CharacterAffection;
        }

        public CharacterState State = CharacterState.Normal;
        public bool IsFace = true;
        public int InteractTargetID = -1;
        public Enum LastInteract;
        public AffectionData Affection { get; } = new();

        public Transform Model => global::Player.Instance != null ? global::Player.Instance.transform : null;

        // Starts talking/acting with a target; the penalty is the play time it costs.
        public void InteractTo(int targetID, float penaltyTime = 0f)
        {
            InteractTargetID = targetID;
            State = CharacterState.Interact;
            if (penaltyTime > 0f) Instance.TimerManager.SpendRemainTime(penaltyTime);
        }

        public async UniTask Interact(Enum interactType)
        {
            LastInteract = interactType;
            State = CharacterState.Interact;
            await UniTask.Delay(500);
        }

        public void SetLoveG(int affection) => Affection.CharacterAffection = Mathf.Max(Affection.CharacterAffection, affection);

        public void DirectInnerForward(Vector3 offset)
        {
            if (Model != null) Model.position += offset;
        }
    }

    public class PlayCamera
    {
        public float MoveDuration = 0.5f;

        public async UniTask MoveAndInteract(PlayCharacter player, Transform target, bool ignoreMove = false)
        {
            player.State = CharacterState.Normal;
            if (!ignoreMove && target != null && player.Model != null)
            {
                player.IsFace = target.position.x >= player.Model.position.x;
                await player.Model.DOMove(new Vector3(target.position.x, player.Model.position.y, player.Model.position.z), MoveDuration).AsyncWaitForCompletion();
            }
            player.State = CharacterState.Interact;
        }

        public UniTask MoveAndInteractViaScroll(PlayCharacter player, Transform target = null, bool ignoreMove = false) =>
            MoveAndInteract(player, target, ignoreMove);

        public UniTask MoveToTargetViaScroll(PlayCharacter player, Transform target = null, bool ignoreMove = false) =>
            MoveAndInteract(player, target, ignoreMove);

        // The intro scenario of a place, as a step of a sequence.
        public Sequence CreateIntroSequence(string introName) =>
            DOTween.Sequence().AppendCallback(() =>
            {
                if (ScenarioManager.Instance != null) ScenarioManager.Instance.StartScenario(introName).Forget();
            });
    }

    public class PlayCameras
    {
        public PlayCamera Main { get; } = new();
    }

    // Walk automatically to clicked places; the choice is kept in the local settings.
    public class AutoMoveOption
    {
        public const string Key = "AutoMove";
        public bool IsOn { get; private set; } = true;

        public void Set(bool isOn) => IsOn = isOn;
        public void InitFromLocalSaveData() => IsOn = PlayerPrefs.GetInt(Key, 1) != 0;
    }

    public class GameOptions
    {
        public AutoMoveOption AutoMove { get; } = new();
    }

    // Story steps reached at the beach (the beach missions read them).
    public class MissionSteps
    {
        public class Beach
        {
            public readonly HashSet<string> ClearedSunscreen = new();
            public void ClearSunscreen(Enum npcID) => ClearedSunscreen.Add(npcID.ToString());
        }

        public readonly HashSet<string> _steps = new();
        public Beach BeachMission { get; } = new();

        public void HaveKillUrchin() => _steps.Add(nameof(HaveKillUrchin));
        public void HavePlayerLover() => _steps.Add(nameof(HavePlayerLover));
        public void GetInsight(InsightDTO insight) { _steps.Add(nameof(GetInsight)); MissionManager.Instance.CompleteMission(insight.Mission).Forget(); }
        // The player has looked around the beach once (the beach spot was visited).
        public bool IsLookAroundMissionComplete() =>
            Enum.TryParse<SpotID>("Beach", out var beach) && (DataRepositoryManager.Instance.GetSpotData(beach)?.Visited ?? false);
    }

    public class PlayContext
    {
        public PlayCharacter Player { get; } = new();
        public PlayCameras Camera { get; } = new();
        public GameOptions GameOption { get; } = new();
        public MissionSteps MissionTransitioner { get; } = new();
    }

    public static readonly Dictionary<Type, object> _services = new();

    public static GameManager I => Instance;

    public static Sharing SharingData { get; } = new();
    public static FishingLevelEffect GlobalFishingLevelEffect { get; set; } = SharingData.GlobalFishingLevelEffects[0];
    public static LocalSettings LocalData { get; } = new();
    public static Resource ResourceCache { get; } = new();

    public static T Get<T>() where T : class, new()
    {
        if (!_services.TryGetValue(typeof(T), out var service)) _services[typeof(T)] = service = new T();
        return (T)service;
    }

    public readonly HashSet<string> _specialEvents = new();
    public readonly Dictionary<Enum, Action> _handlers = new();

    public PlayContext Play { get; } = new();
    public SFXPlayer SFXManager { get; } = new();
    public Timer TimerManager { get; } = new();
    public TotalData Total { get; } = new();
    public TodayData CurrentPlayData { get; } = new();

    // The slot the game was loaded from or last saved to; a new game has none (-1) until the player saves
    public int SaveSlotID { get; set; } = -1;

    public bool SaveGame() => SaveSlotID >= 0 && SaveManager.Save(SaveSlotID);

    // The places a scene index names: each stands in the play scene as a spot's sector
    public static readonly Dictionary<int, (SpotID spot, SectorID sector)> ScenePlaces = new()
    {
        { Obmelia.Constants.Scenes.FISHING_MIDDLE_BACK_SCENE_INDEX, (SpotID.Beach, SectorID.SideA) },
    };

    // Takes the player to the place the scene index names
    public void ChangeScene(int sceneIndex)
    {
        var (spot, sector) = ScenePlaces[sceneIndex];
        Obmelia.PlayScene.SpotManager.Instance.Shortcut(spot, (int)sector).Forget();
    }

    // A white screen transition: the action runs once the screen is white (half the duration); keepEffect leaves it white.
    public bool IsScreenWhite { get; set; }
    public async void ScreenTransitionWhite(Action onWhite, float duration = 1f, bool keepEffect = false)
    {
        IsScreenWhite = true;
        await UniTask.Delay(TimeSpan.FromSeconds(duration / 2f));
        onWhite?.Invoke();
        await UniTask.Delay(TimeSpan.FromSeconds(duration / 2f));
        IsScreenWhite = keepEffect;
    }

    // Marks a one-off story happening (e.g. a borrowed-money scene) as seen.
    public bool SpecialEvent(string eventName) => _specialEvents.Add(eventName);

    public bool HasSpecialEvent(string eventName) => _specialEvents.Contains(eventName);

    public void Subscribe(Enum eventType, Action handler) =>
        _handlers[eventType] = _handlers.TryGetValue(eventType, out var existing) ? existing + handler : handler;

    public void Publish(Enum eventType)
    {
        if (_handlers.TryGetValue(eventType, out var handler)) handler?.Invoke();
    }
}

namespace Obmelia
{
    // The game manager as code in the Obmelia namespace names it (Obmelia.GameManager): the same services, and the
    // loading of addressed assets
    public class GameManager : global::GameManager
    {
        public static UniTask<T> LoadAddressableAssetAsync<T>(string key) where T : Object => UniTask.FromResult(Resources.Load<T>(key));
    }
}
