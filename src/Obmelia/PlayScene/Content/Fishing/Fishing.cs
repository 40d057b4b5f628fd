/*
 * Runs one fishing session: Init builds the show/hide and bait sequences, sets up the fishes and
 * registers refresh targets, and StartContent registers this object for input, shows the bait and
 * resets the bait state before StartFishing. The bait state and the current target live in fields
 * whose property setters run OnStateChanged and OnTargetChanged, so writes through State and
 * Target have side effects and direct field writes do not. StartTouch picks the catch outcome for
 * a touched fish and awaits the result screen. TimelyProcess fans out to TimelyRefreshes, and
 * SetFishAvailable repositions the active fishes and prunes that list before registering again.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Declared outside the namespace; member names are written into the keys built in RefreshTimely,
/// so renaming one changes those keys.
/// </summary>
[Serializable]
public enum BaitState
{
    NONE,
    MOVE_TO_TARGET,
    AROUND_TARGET,
    STOP_NEAR_TARGET,
    DETECT_BAIT_RANGE_FISH,
};

namespace Obmelia.PlayScene.Content.Fishing
{
    public partial class Fishing : ContentBase, ILocalizable , ITimelyProcess , ITimelyRefresh
    {
        [SerializeField] public FishingUI _fishingUI;
        [SerializeField] public FishingResultUI _fishingResultUI;
        [SerializeField] public SpriteRenderer[] _fadeRenderers;

        [Space]
        [SerializeField] public FishingBait _bait;
        [SerializeField] public FishingBaitArea _baitArea;

        [Space]
        [SerializeField] public GameObject _fishParent;
        [SerializeField] public Transform[] _fishSetPoints;
        [SerializeField] public Transform[] _fishOutPoints;

        [Space]
        [SerializeField] public FishingData _fishinData;

        [Space]
        [SerializeField] public float _fishSizeFactor;
        [SerializeField] public int _maxFishCount;

        [SerializeField] public Vector2 _leftDown;
        [SerializeField] public Vector2 _rightUp;

        public const int NeedAP = 1;
        public const int NeedVitality = 5;

        public List<IFishObject> _activateFishes;

        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        public bool _isInBaitArea = false;

        public Sequence _showAndHideSequence;
        public Sequence _baitSequence;
        public BaitState _state;
        public IFishObject _target;

        /// <summary>
        /// The setter runs OnStateChanged on every assignment, even when the value does not change.
        /// </summary>
        public BaitState State
        {
            get => _state;
            set
            {
                _state = value;
                OnStateChanged();
            }
        }

        /// <summary>
        /// Like State, every assignment runs OnTargetChanged, including assigning null.
        /// </summary>
        public IFishObject Target
        {
            get => _target;
            set
            {
                _target = value;
                OnTargetChanged();
            }
        }

        public Transform BaitTransform
        {
            get => _bait.transform;
        }

        public Vector2 LeftDown
        {
            get => _leftDown;
        }

        public Vector2 RightUp
        {
            get => _rightUp;
        }

        public override void Init(ContentID contentID)
        {
            base.Init(contentID);

            _showAndHideSequence = CreateShowAndHideSequence();
            _baitSequence = CreateBaitSequence();

            SetupFishes();
            RegisterTimelyRefreshes();
        }

        /// <summary>
        /// Any exception while resolving the path or loading the addressable falls back to the
        /// sprite for the current language. Both branches store one sprite under TimeID.UNDEFINED
        /// in all three bait maps; FishingBait's lookups treat an UNDEFINED key as a match at any
        /// time of day.
        /// </summary>
        public async UniTask ApplyLocalizeData()
        {
            try
            {
                var path = Path.GetPathFromContentID(_contentType, _contentID);
                var baitSprite = await AddressableAssetManager.GetAddressableAsset<Sprite>(path);

                _bait._normalSprites[TimeID.UNDEFINED] = baitSprite;
                _bait._inWaterSprites[TimeID.UNDEFINED] = baitSprite;
                _bait._floodSprites[TimeID.UNDEFINED] = baitSprite;
            }
            catch
            {
                var baitSprite = ScriptableObjectManager.Instance.FishingContentLocalizeInfos[Managers.GameData.Language].BaitSprite;

                _bait._normalSprites[TimeID.UNDEFINED] = baitSprite;
                _bait._inWaterSprites[TimeID.UNDEFINED] = baitSprite;
                _bait._floodSprites[TimeID.UNDEFINED] = baitSprite;
            }
        }

        /// <summary>
        /// Only succeeds while no target is held. State is set before Target, so OnStateChanged
        /// runs while Target is still null and OnTargetChanged runs after the state is
        /// MOVE_TO_TARGET.
        /// </summary>
        public bool SetTarget(IFishObject fish)
        {
            if (Target == null)
            {
                State = BaitState.MOVE_TO_TARGET;
                Target = fish;

                return true;
            }

            return false;
        }

        public void RemoveAvailableFish(IFishObject removeFish)
        {
            // Compares by reference and removes every matching entry, so a fish listed twice is
            // removed twice.
            _activateFishes.RemoveAll(fish => fish == removeFish);
        }

        /// <summary>
        /// Changes nothing and reports success every time.
        /// </summary>
        public override bool ResetContent()
        {
            return true;
        }

        public override void StartContent()
        {
            InputManager.Instance.AddProcesser(this);

            // 낚시 활성화 - 잠수
            _bait.gameObject.SetActive(true);

            // Assigning through State rather than _state makes OnStateChanged run before fishing
            // starts.
            State = BaitState.NONE;
            StartFishing();
        }

        public override void EndContent()
        {
            IsEnd = true;
            Managers.AudioManager.PlayBGM("General_LOOP");
        }

        public void BaitProcess()
        {
            Fishing self = this;

            // 낚시 미끼던지기 이펙트.
            _fishingUI._throwingBtn.onPressed = () =>
            {
                // A press throws once and disables the button; it stays disabled until something
                // sets interactable back to true.
                self.ThrowBait();
                self._fishingUI._throwingBtn.interactable = false;
            };
        }

        public void RespawnFish()
        {
            // Only as many fishes as there are set points are moved: with 5 active fishes and 3
            // points, fishes 0 to 2 get the shuffled points and fishes 3 and 4 keep their
            // positions. Each fish is checked with CanSpawnFish separately, so a fish that fails
            // the check is neither moved nor announced.
            var points = FishPointsToInstantiate(_activateFishes.Count);

            for (var i = 0; i < points.Count; i++)
            {
                var fish = _activateFishes[i];

                if (CanSpawnFish())
                {
                    fish.transform.position = points[i].position;

                    EventManager.BroadCastEvent(EventTable.OnRespawnedFish, fish);
                }
            }
        }

        public async UniTask StartTouch(IFishObject fish)
        {
            // 낚싯바늘 닿을 시: 각 분류별로 등급 체크
            _fishingUI.SetEffect();

            // 닿은 순간 물고긴 터치어창, 낚싯대는 애니 재생
            Sequence touchSequence;

            // When this index is 1 the touch always fails, whatever the fish's rank, and
            // fish._result is left as it was.
            if (_fishinData._playingRandomIndex == 1)
            {
                touchSequence = _bait.FightAnimation();
                FishingResultInfo resultInfo = new FishingResultInfo();

                resultInfo.resultImage = ScriptableObjectManager.Instance.ResultSprites[SpriteID.RESULTFISH_1];
                resultInfo.resultText = _fishingResultUI._localizeInfo._fail;

                await _fishingResultUI.ShowResult(resultInfo, FishingResult.FAIL);
            }
            else
            {
                touchSequence = _bait.TouchAnimation();
                FishingResultInfo resultInfo = new FishingResultInfo();

                // The rate is compared with Random.value in [0, 1]: with a rate of 0.3 a draw of
                // 0.25 succeeds and 0.4 fails, so about 30% of touches succeed; a rate of 0 never
                // succeeds.
                var fishStatus = GetCatchRate(fish._rank);

                if (Random.value < fishStatus)
                {
                    resultInfo.resultImage = ScriptableObjectManager.Instance.ResultSprites[SpriteID.RESULTFISH_3];
                    resultInfo.resultText = _fishingResultUI._localizeInfo._success;
                    fish._result = FishingResult.SUCCESS;
                }
                else
                {
                    resultInfo.resultImage = ScriptableObjectManager.Instance.ResultSprites[SpriteID.RESULTFISH_2];
                    resultInfo.resultText = _fishingResultUI._localizeInfo._fail;
                    fish._result = FishingResult.FAIL;
                }

                await _fishingResultUI.ShowResult(resultInfo, fish._result);
            }
        }

        public void OnEnable()
        {
            _fishParent.SetActive(true);
        }

        public void TimelyProcess()
        {
            // Runs in list order; an entry whose RefreshTimely adds to or removes from
            // TimelyRefreshes would make this foreach throw.
            foreach (var timelyRefresh in TimelyRefreshes)
            {
                timelyRefresh.RefreshTimely();
            }
        }

        // 해당 event로 물고기가 available한 상태로 변한다.
        public void SetFishAvailable()
        {
            // 낚시 활성화 - 물고기
            RespawnFish();
            _activateFishes.ForEach(fish => fish.IsRandom = true);
            _activateFishes.ForEach(fish => fish.IsAvailable = true);

            // Walks backwards so Remove inside the loop does not skip entries. The bait, the bait
            // area and fishes still in _activateFishes stay; every other entry is dropped before
            // RegisterTimelyRefreshes runs.
            TimelyRefreshes.ForEachReverse(contentBase =>
            {
                if (contentBase is FishingBait fishingBait) return;
                if (contentBase is FishingBaitArea fishingBaitArea) return;

                if (contentBase is IFishObject fishObject)
                {
                    if (_activateFishes.Contains(fishObject)) return;
                }

                TimelyRefreshes.Remove(contentBase);
            });

            RegisterTimelyRefreshes();
        }

        public List<Transform> FishPointsToInstantiate(int count)
        {
            // Takes at most count points from the shuffled order: 6 points with count 4 give 4 of
            // them, count 10 gives all 6, and count 0 gives an empty list.
            var shuffleFishSetPoints = _fishSetPoints.Shuffle();

            return shuffleFishSetPoints
                .Take(Mathf.Min(shuffleFishSetPoints.Length, count))
                .ToList();
        }

        public List<Transform> OutPointsToInstantiate(int count)
        {
            var shuffleFishOutPoints = _fishOutPoints.Shuffle();

            return shuffleFishOutPoints
                .Take(Mathf.Min(shuffleFishOutPoints.Length, count))
                .ToList();
        }

        public void RefreshTimely()
        {
            var contentValues = Values;

            // Values is rebuilt from scratch each call, so fishes removed from _activateFishes no
            // longer appear.
            contentValues.Clear();

            foreach (var fish in _activateFishes)
            {
                // One entry per active fish, keyed by content type name, bait state, fish type and
                // sort, e.g. a key like "Name_MOVE_TO_TARGET_Type_Sort"; the value pairs the fish
                // rank with 1 when CanSpawnFish is true and 0 otherwise.
                contentValues.Add($"{_fishinData._contentTypeName}_{_state}_{fish._fishType}_{fish._fishSort}", new(fish._rank, CanSpawnFish() ? 1 : 0));
            }
        }
    }
}
