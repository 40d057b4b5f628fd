using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.LightHouse.Outside;
using UnityEngine;

namespace Obmelia.PlayScene.LightHouse
{
    public partial class LightHouse : IWarmup
    {
        // The lamp (off sprite, two light effects), its turning axis and the stone of the first-visit event
        [SerializeField] public SpriteRenderer sprite_off_lighthouse;
        [SerializeField] public ParticleSystem vfx_light1;
        [SerializeField] public ParticleSystem vfx_light2;
        [SerializeField] public Transform Axis;
        [SerializeField] public Transform EventStone;

        public override IReadOnlyDictionary<int, Sector> Sectors => _sectors.ToDictionary(pair => (int)pair.Key, pair => (Sector)pair.Value);

        // The player's action points spent by the lighthouse chores
        public APData CircleData { get; } = new();

        public class APData
        {
            public int AP
            {
                get => CostManager.Instance.GetHaveAmount(CostID.AP);
                set
                {
                    var diff = value - AP;
                    if (diff < 0) CostManager.Instance.UseCost(CostID.AP, -diff);
                    else if (diff > 0) CostManager.Instance.GainCost(CostID.AP, diff);
                }
            }
        }

        public T GetSpotObject<T>() where T : Component => GetComponentInChildren<T>(true);

        // Sectors linked to the spot (their IDs are the keys they are listed under) and refreshed with it, the cleaning readied
        public void Warmup()
        {
            foreach (var pair in _sectors)
            {
                pair.Value._lightHouse = this;
                pair.Value._sectorID = pair.Key;
                pair.Value.Init(this, pair.Key);
                if (pair.Value is ITimelyRefresh timely && !TimelyRefreshes.Contains(timely)) TimelyRefreshes.Add(timely);
            }
            foreach (var cleaning in GetComponentsInChildren<LightHouseCleaning>(true)) cleaning.Link();
        }

        // The lamp shown lit at once (the first-visit event seen again)
        public void QuickGimic()
        {
            sprite_off_lighthouse.gameObject.SetActive(false);
            foreach (var vfx in new[] { vfx_light1, vfx_light2 })
            {
                vfx.gameObject.SetActive(true);
                vfx.Play();
            }
            Axis.localRotation = Quaternion.Euler(0f, 0f, -26f);
        }
    }

    public abstract partial class LightHouseSector
    {
        // Where the sector slides to when the player leaves it
        [SerializeField] public Transform _SectorCenterPoint;
        [SerializeField] public float _fadeDuration = 0.5f;

        public float _alpha = 1f;
        public Tween _fadeTween;

        public LightHouse Owner => _lightHouse != null ? _lightHouse : GetComponentInParent<LightHouse>(true);

        // The sector the player came from
        public int PreviousSceneID => (int)Owner.PrevSector;

        // Steps to every sector of the lighthouse (the sectors are next to each other)
        public IReadOnlyDictionary<int, int> MoveTable => Owner._sectors.Keys.ToDictionary(id => (int)id, id => id == _sectorID ? 0 : 1);

        public Vector2 PositionVector2 => transform.localPosition;

        public void SubscribeObserver()
        {
            if (this is ISubscriber subscriber) subscriber.SubscribeObserver();
        }

        public virtual UniTask ApplyLocalizeData() => UniTask.CompletedTask;

        public bool CanEnter() => this is not IHaveEnterCondition condition || condition.CanEnter();

        public void RefreshDaily()
        {
            if (this is IDailyRefresh daily) daily.RefreshDaily();
            else if (this is ITimelyRefresh timely) timely.RefreshTimely();
        }

        public void FadeAlpha(float alpha)
        {
            _alpha = alpha;
            foreach (var renderer in GetComponentsInChildren<SpriteRenderer>(true))
                renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, alpha);
        }

        // Fades the sector in (shown) or out; clicks come back once it is in
        public async UniTask FadeAsync(Fade fade)
        {
            _fadeTween?.Kill();
            if (fade == Fade.In)
            {
                gameObject.SetActive(true);
                Show();
            }
            _fadeTween = DOTween.To(() => _alpha, FadeAlpha, fade == Fade.In ? 1f : 0f, _fadeDuration);
            await _fadeTween.AsyncWaitForCompletion();
            if (fade == Fade.In) PlayManager.Instance.IsBlockClick = BlockClickType.Passable;
        }
    }

    public static class LightHouseExtensions
    {
        public static SerializedDictionary<TKey, TValue> ToSerializedDictionary<TSource, TKey, TValue>(this IEnumerable<TSource> source,
            System.Func<TSource, TKey> keySelector, System.Func<TSource, TValue> valueSelector)
        {
            var dictionary = new SerializedDictionary<TKey, TValue>();
            foreach (var item in source) dictionary[keySelector(item)] = valueSelector(item);
            return dictionary;
        }
    }
}
