using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Buff;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Content.Fishing
{
    // The fishing flow: throw the bait (button or a click on the water), a fish swims to it and bites; click the
    // water while it holds the bait to hook it (too early pulls the bait back empty, too late it swims away).
    // A hooked fish is caught by its rank's catch rate: it goes to the box (FishingHandler.CatchFish) and its card shows.
    public partial class Fishing : IInitializable, IDailyProcess
    {
        [SerializeField] public Transform _terrianRT;
        [SerializeField] public Transform _terrianLB;

        // per kind of fish in the water: its rank and how many may spawn, counted on each timely refresh
        public readonly FishCounts Values = new();

        /// <summary>
        /// Values is always reached through its FishCounts type, so this hiding Add is the one
        /// called. Through a plain Dictionary reference, the base Add would throw on a repeated
        /// key.
        /// </summary>
        public class FishCounts : Dictionary<string, (FishRank rank, int count)>
        {
            // a second fish of a kind adds to its count (RefreshTimely adds one entry per fish)
            public new void Add(string key, (FishRank rank, int count) value) =>
                this[key] = TryGetValue(key, out var had) ? (value.rank, had.count + value.count) : value;
        }

        public string _contentType => _fishinData._contentTypeName;
        public IFishObject _hookedFish;

        /// <summary>
        /// The chance that a hooked fish is caught, by rank. Legend at 0.4 lands about 4 hooks in
        /// 10.
        /// </summary>
        public static readonly Dictionary<FishRank, float> CatchRates = new()
        {
            { FishRank.C, 0.9f }, { FishRank.B, 0.7f }, { FishRank.A, 0.5f }, { FishRank.Common, 0.9f }, { FishRank.Rare, 0.7f },
            { FishRank.SuperRare, 0.6f }, { FishRank.Epic, 0.5f }, { FishRank.Legend, 0.4f }, { FishRank.God, 0.3f }, { FishRank.Fantastic, 0.2f },
        };

        public void Init() => Init(ID);

        // today's catches start again each day (PlayData.TodayClearFishingCount, read by BeachFishingSector.RefreshTimely)
        public void DailyProcess() => PlayData.TodayClearFishingCount = 0;

        /// <summary>
        /// A rank missing from CatchRates is caught at an even 0.5.
        /// </summary>
        public static float GetCatchRate(FishRank rank) => CatchRates.TryGetValue(rank, out var rate) ? rate : 0.5f;

        // today's catches are capped by the fishing level (GameManager.GlobalFishingLevelEffect)
        public bool CanSpawnFish() => PlayData.TodayClearFishingCount < GameManager.GlobalFishingLevelEffect.MaxClearCount;

        public Sequence CreateShowAndHideSequence()
        {
            // Not auto-killed and paused, so StartFishing can Restart it on every start instead of
            // losing it after its first run.
            var sequence = DOTween.Sequence().SetAutoKill(false).Pause();
            // Join runs every fade at once, each from 0 to 1 over half a second.
            foreach (var renderer in _fadeRenderers) sequence.Join(renderer.DOFade(1f, 0.5f).From(0f));
            return sequence;
        }

        // the float settling on the water after a throw
        public Sequence CreateBaitSequence()
        {
            var sequence = DOTween.Sequence().SetAutoKill(false).Pause();
            // This is its only step: restarting it marks the bait as in the water.
            sequence.AppendCallback(() => _bait._isInWater = true);
            return sequence;
        }

        public void SetupFishes()
        {
            _activateFishes = new List<IFishObject>();
            _fishingUI.Init(this);
            _baitArea.Init(this);
            _baitArea.OnClickArea = OnClickWater;
            _fishingResultUI._closeButton.onClick.AddListener(() => _fishingResultUI.CloseUI().Forget());
            // The pond stays hidden until StartFishing shows it.
            _fishParent.SetActive(false);
        }

        public void RegisterTimelyRefreshes()
        {
            // The Contains checks let this run again (SetFishAvailable does) without listing the
            // bait or a fish twice.
            if (!TimelyRefreshes.Contains(_bait)) TimelyRefreshes.Add(_bait);
            foreach (var fish in _activateFishes.OfType<ITimelyRefresh>())
                if (!TimelyRefreshes.Contains(fish)) TimelyRefreshes.Add(fish);
        }

        public void StartFishing()
        {
            _fishParent.SetActive(true);
            _fishingUI._fishing = this;
            SpawnFishes();
            SetFishAvailable();
            BaitProcess();
            _showAndHideSequence.Restart();
            _fishingUI.OpenUI().Forget();
            // leaving the sector ends the fishing as its Exit button does (FishingUI.OnCloseRequest)
            var spots = SpotManager.Instance;
            // The spot and sector at the start. A change of either one ends the fishing.
            var at = (spots.CurrentSpot, spots.CurrentSector);
            // WaitUntil polls every frame. The IsEnd check keeps an Exit that already ended the
            // fishing from closing it twice.
            UniTask.WaitUntil(() => IsEnd || (spots.CurrentSpot, spots.CurrentSector) != at).ContinueWith(() => { if (!IsEnd) _fishingUI.OnCloseRequest(); }).Forget();
        }

        // fills the pond up to its fish count; a fish may come in its rare colour
        public void SpawnFishes()
        {
            // Only the missing fish are asked for: a count of 5 with 3 in the water asks for 2.
            var ids = _fishinData.FishToInstantiate(_maxFishCount - _activateFishes.Count);
            foreach (var id in ids.Select(RollIrochi))
            {
                var fish = Instantiate(FishingHandler.Instance.GetFishPrefab(id), _fishParent.transform);
                fish.gameObject.SetActive(true);
                fish.Init(id, this);
                _activateFishes.Add(fish);
            }
        }

        // a fish turns into its irochi (X2) form when the player learned UnlockIrochi, by the radar buffs' chance
        public FishID RollIrochi(FishID fishID)
        {
            var handler = FishingHandler.Instance;
            // The irochi form is the other fish whose data names this one as its IrochiID. If
            // there is none it is default and the fish stays as it is.
            var irochi = handler._fishes.Keys.FirstOrDefault(id => handler.GetFishData(id).IrochiID == fishID && id != fishID);
            if (irochi == default || SkillManager.Instance == null || !SkillManager.Instance.IsLearned(SkillID.UnlockIrochi)) return fishID;
            // First throws if no IrochiRandomDatas entry has Data set.
            var chance = _fishinData.IrochiRandomDatas.First(data => data.Data).Weight + BuffManager.Instance.Value(BuffID.IrochiProbIncrease);
            // The chance is out of IrochiProb: a chance of 5 with an IrochiProb of 100 turns 5
            // fish in 100.
            return Random.Range(0f, handler.IrochiProb) < chance ? irochi : fishID;
        }

        public void ThrowBait()
        {
            // Only one bait is out at a time.
            if (State != BaitState.NONE) return;
            // The vitality is asked for last, so a throw refused by the daily cap or an empty pond
            // costs nothing.
            if (!CanSpawnFish() || _activateFishes.Count == 0 || !CostManager.Instance.UseCost(CostID.Vitality, NeedVitality))
            {
                // refused: the button (disabled by its press) comes back next frame
                UniTask.Yield().ContinueWith(OnStateChanged).Forget();
                return;
            }

            // The landing point is anywhere in the rectangle from _leftDown to _rightUp.
            var throwPosition = new Vector2(Random.Range(_leftDown.x, _rightUp.x), Random.Range(_leftDown.y, _rightUp.y));
            // Leaving NONE at once makes the water and the button ignore clicks while the bait
            // flies.
            State = BaitState.DETECT_BAIT_RANGE_FISH;
            _bait._isCaught = false;
            _bait.ThrowAnimation(throwPosition).OnComplete(() =>
            {
                _baitSequence.Restart();
                State = BaitState.AROUND_TARGET;
                // The nearest available fish to where the bait landed. With none, the bait waits
                // in AROUND_TARGET until a click pulls it back.
                var fish = _activateFishes.Where(f => f.IsAvailable)
                    .OrderBy(f => Vector2.Distance(f.transform.position, _bait.transform.position)).FirstOrDefault();
                if (fish != null) SetTarget(fish);
            });
        }

        public void OnStateChanged()
        {
            if (_fishingUI._throwingBtn != null) _fishingUI._throwingBtn.interactable = _state == BaitState.NONE;
        }

        public void OnTargetChanged()
        {
            // Clearing the target, or a target that is not a Fish, starts no bite.
            if (_target is Fish fish) Bite(fish).Forget();
        }

        // the fish swims to the bait mouth open (Eat) and bites once there; it holds the bait while Eat is up: that is the time to hook it
        public async UniTask Bite(Fish fish)
        {
            // The pattern is rolled on each bite. StartTouch and Hook read _playingRandomIndex
            // later, and 1 is a fight that always ends empty.
            _fishinData.RollPlayingPattern();
            // The touch starts now and is awaited only at the end, so it runs through both waits.
            var touching = fish.Touching(_bait);
            // A change of _target (Hook, ReturnBait) ends either wait early. Unity's Vector2 ==
            // allows only a tiny tolerance, so the fish must reach the hook point itself.
            await UniTask.WaitUntil(() => _target != fish ||
                (fish._currentFishBody.animator.GetBool(FishAnimParameter.Eat) && (Vector2)fish.transform.position == (Vector2)_bait.HookPoint));
            // The hook window opens only if nothing pulled the bait back meanwhile.
            if (_target == fish && _state == BaitState.MOVE_TO_TARGET) State = BaitState.STOP_NEAR_TARGET;
            await UniTask.WaitUntil(() => !fish._currentFishBody.animator.GetBool(FishAnimParameter.Eat) || _target != fish);
            // Eat ended with no hook: too late, and the bait comes back empty.
            if (_target == fish && _state == BaitState.STOP_NEAR_TARGET) ReturnBait();
            // Only an unhooked fish swims off. Catch and Caught stay as Hook set them.
            if (fish.State == FishState.Normal) fish.State = FishState.Escaped;
            await touching;
            // Only a caught fish is destroyed, once its touch is over; Hook has already hidden it.
            if (fish.State == FishState.Caught) Destroy(fish.gameObject);
        }

        // the water answers while the fishing plays (ContentBase.IsEnd: PlayContent clears it, EndContent sets it)
        public void OnClickWater()
        {
            if (IsEnd) return;
            switch (_state)
            {
                case BaitState.NONE: ThrowBait(); break;
                // Hooking works only in the bite window. During DETECT_BAIT_RANGE_FISH (a throw or
                // a hook under way) clicks do nothing.
                case BaitState.STOP_NEAR_TARGET: Hook().Forget(); break;
                case BaitState.AROUND_TARGET:
                // No bite yet: too early, and the bait is pulled back empty.
                case BaitState.MOVE_TO_TARGET: ReturnBait(); break;
            }
        }

        public async UniTask Hook()
        {
            // This state is only reached through Bite, which runs only for a Fish target.
            var fish = (Fish)_target;
            _hookedFish = fish;
            fish.State = FishState.Catch;
            // _target is cleared without the setter, so no new bite starts. Bite's waits see the
            // change and end.
            State = BaitState.DETECT_BAIT_RANGE_FISH;
            _target = null;
            // FAIL by default, so a touch that never sets a result (the fight pattern) leaves the
            // fish uncaught.
            fish._result = FishingResult.FAIL;
            await StartTouch(fish);
            // This stops the bait's looping touch or fight sequence; those sequences take the bait
            // as their id.
            DOTween.Kill(_bait);

            // Pattern 1 never catches, whatever the result says.
            if (_fishinData._playingRandomIndex != 1 && fish._result == FishingResult.SUCCESS)
            {
                var id = fish.ID;
                // Read before the catch is recorded, so this tells whether the kind was known
                // before this fish.
                var isNew = !id.isKnown;
                _bait.CatchBait();
                var pull = _bait.CatchAnimation(fish);
                // The pull loops, so it is given 1.5 seconds and then killed.
                await UniTask.Delay(1500);
                pull.Kill();
                FishingHandler.Instance.CatchFish(id, 1);
                fish.Catch(1);
                fish.State = FishState.Caught;
                // Each catch counts against the daily cap in CanSpawnFish.
                PlayData.TodayClearFishingCount++;
                RemoveAvailableFish(fish);
                TimelyRefreshes.Remove(fish);
                fish.gameObject.SetActive(false);
                if (isNew) Obmelia.Settings.EventDispatcher.Raise(new Obmelia.Settings.FishGetEvent { FishID = id });
                await _fishingResultUI.OpenUI(id);
            }
            else
            {
                fish.State = FishState.Escaped;
            }
            // Killed again for the tweens the catch started after the first kill.
            DOTween.Kill(_bait);
            _bait.ResetBait();
            _bait._isInWater = false;
            _fishingUI._effect.SetActive(false);
            State = BaitState.NONE;
            OnStateChanged();
        }

        // the bait comes back empty; the fish that came for it swims away
        public void ReturnBait()
        {
            // The fish is set straight to Escaped and _target is cleared without the setter, so no
            // bite starts and Bite's waits end.
            if (_target is Fish fish) fish.State = FishState.Escaped;
            _target = null;
            _bait._isInWater = false;
            _bait.ResetBait();
            State = BaitState.NONE;
        }

        public void TryCancel()
        {
            if (_state != BaitState.NONE) ReturnBait();
            _fishingUI.CloseUI().Forget();
            if (_fishingResultUI._mainPanel.activeSelf) _fishingResultUI.CloseUI().Forget();   // the catch's card goes with it
            _fishParent.SetActive(false);
            _bait.gameObject.SetActive(false);
            // IsEnd set here also ends StartFishing's sector watcher without a second close.
            EndContent();
        }

        // the fishing content's own paths and art tables
        public static class Path
        {
            /// <summary>
            /// Built from the content type and ID, e.g. Sprites/Fishing/{type}/{id}/Bait.
            /// </summary>
            public static string GetPathFromContentID(string contentType, ContentID contentID) => $"Sprites/Fishing/{contentType}/{contentID}/Bait";
        }

        public static class AddressableAssetManager
        {
            /// <summary>
            /// Resources.Load gives null for a missing path, and this turns it into a throw.
            /// ApplyLocalizeData catches it and uses the language sprite.
            /// </summary>
            public static UniTask<T> GetAddressableAsset<T>(string path) where T : UnityEngine.Object =>
                UniTask.FromResult(Resources.Load<T>(path) ?? throw new ArgumentException($"No asset at {path}"));
        }

        public class ScriptableObjectManager : Singleton<ScriptableObjectManager>
        {
            public readonly LocalizeInfos FishingContentLocalizeInfos = new();
            public readonly SpriteTable ResultSprites = new();

            public class LocalizeInfos
            {
                /// <summary>
                /// Every read loads the sprite again; nothing is kept.
                /// </summary>
                public FishingContentLocalizeInfo this[Language language] => new() { BaitSprite = Resources.Load<Sprite>($"Sprites/Fishing/Bait_{language}") };
            }

            public class FishingContentLocalizeInfo
            {
                public Sprite BaitSprite;
            }

            public class SpriteTable
            {
                public Sprite this[SpriteID id] => Resources.Load<Sprite>($"Sprites/Fishing/{id}");
            }
        }
    }

    public static class FishingExtensions
    {
        // a corner of the water, in the space the fish moves in
        public static Vector3 ToFishSpace(this Transform corner, Transform fish) =>
            fish.parent != null ? fish.parent.InverseTransformPoint(corner.position) : corner.position;

        extension<T>(IEnumerable<T> source)
        {
            // Length enumerates the whole source on every read.
            public int Length => source.Count();
        }

        // runs the action from the last item to the first, so it may remove the item it gets
        public static void ForEachReverse<T>(this List<T> list, Action<T> action)
        {
            for (int i = list.Count - 1; i >= 0; i--) action(list[i]);
        }
    }
}
