using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.Common;
using Obmelia.PlayScene;
using Obmelia.UI;
using UnityEngine;

namespace Obmelia.UI
{
    // The time of day as the spot objects read it
    public static class TimeUtil
    {
        public static TimeID CurrentTimeID => TimeManager.Instance != null ? TimeManager.Instance.CurrentTime : TimeID.Morning;
        public static bool NowIsNight() => CurrentTimeID == TimeID.Night;
        public static UniTask Delay(UpdateType type, float seconds) => UniTask.Delay(System.TimeSpan.FromSeconds(seconds), type == UpdateType.Unscaled);
    }

    public enum UpdateType { Default, Unscaled }

    // The name of the hovered object, shown near the cursor
    public static class TooltipHelper
    {
        public static string Text { get; private set; }
        public static bool IsShown => Text != null;
        public static void Show(string text) => Text = text;
        public static void Hide() => Text = null;
    }

    // The UI click sounds (Resources/Sounds/UI/<type>)
    public static class UISound
    {
        public enum Type { ConfirmGeneral, ConfirmShrine, Cancel, ConfirmDialogueSelect }

        public static void Play(Type type) => SoundManager.Instance?.PlaySE(Resources.Load<AudioClip>($"Sounds/UI/{type}"));
        public static void Play(AudioClip clip) => SoundManager.Instance?.PlaySE(clip);
    }
}

namespace Obmelia.Common
{
    // The look a spot object takes by time of day
    public enum TimelyRefreshID { Morning, Noon, Evening, Night }
}

namespace Events.Click
{
    // Prefabs spawned by clicks on spot objects
    public class Prefabs : MonoBehaviour
    {
        public static Prefabs _instance;
        public static Prefabs Instance => _instance != null ? _instance : _instance = new GameObject(nameof(Prefabs)).AddComponent<Prefabs>();

        [SerializeField] public GameObject[] ShrineHangedEmaFireFlies = new GameObject[0];
    }
}

namespace Obmelia.PlayScene.Shrine.MainSector
{
    public enum EmaID { Emil, Takane, Mio, Player }

    // The emas hung at the shrine (a wish written on each)
    public static class ShrineViewer
    {
        public static EmaManagerState EmaManager { get; } = new();

        public class EmaManagerState
        {
            public readonly Dictionary<EmaID, string> Emas = new();
        }
    }
}

public static class CoolTimeExtensions
{
    static readonly Dictionary<string, float> s_readyAt = new();

    // true (and the cool time starts) when the key is not cooling down; unscaled uses real time
    public static bool TryStartCoolTime(this string key, float seconds, bool unscaled = false)
    {
        var now = unscaled ? Time.unscaledTime : Time.time;
        if (s_readyAt.TryGetValue(key, out var readyAt) && now < readyAt) return false;
        s_readyAt[key] = now + seconds;
        return true;
    }
}

namespace Obmelia.PlayScene
{
    // Where a spot NPC stands and the look it takes at this time of day
    public class NpcSpotData
    {
        public SpotID SpotID;

        public TimelyRefreshID RefreshState => TimeUtil.CurrentTimeID switch
        {
            TimeID.Morning => TimelyRefreshID.Morning,
            TimeID.Evening => TimelyRefreshID.Evening,
            TimeID.Night => TimelyRefreshID.Night,
            _ => TimelyRefreshID.Noon,
        };
    }
}

namespace Obmelia.PlayScene.Shrine.MainSector
{
    public partial class ShrineMainSectorKid
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public NpcSpotData Data = new() { SpotID = SpotID.Shrine };

        public void SetInteractableColor(bool interactable) => _spriteRenderer.SetInteractableColor(interactable);
    }

    public partial class ShrineOfferingBox : UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler, UnityEngine.EventSystems.IPointerClickHandler
    {
        [SerializeField] public NpcSpotData Data = new() { SpotID = SpotID.Shrine };
    }
}
