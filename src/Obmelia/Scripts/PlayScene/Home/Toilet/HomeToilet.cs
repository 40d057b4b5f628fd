/*
 * Acts as a home room whose entry and exit are DOTween sequences: Enter activates the GameObject
 * and awaits Appear, and Exit awaits Disappear before deactivating it. Appear shows and enables
 * the spot objects, calls ExitUnactive on the shining objects, and fades the renderers in while
 * lowering their "_GlitchPower". Disappear reverses this and hides the spots when it completes.
 * _sequence holds whichever sequence is running, so starting either one kills the other.
 * RefreshTimely runs only in the present time while this is the current room, and toggles the
 * first PoolMachine spot and a game-state flag.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.Events;
using Obmelia.PlayScene.Home.Pool;

namespace Obmelia.PlayScene.Home.Toilet
{
    public class HomeToilet : HomeRoom, ITimelyRefresh
    {
        /// <summary>
        /// GetCharacterSetPoint casts the int id back to SetPointID for lookup.
        /// </summary>
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;
        [Space(10)]
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<ShiningObjectBase> _shiningObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;
        [Space(10)]
        [SerializeField] public MovePoint _livingRoomMovePoint;

        public Sequence _sequence;

        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        #region API -> HomeRoom
        public override string Name => nameof(HomeToilet);
        /// <summary>
        /// Builds a new int-keyed dictionary on every read.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value);

        public override void Init(Home home, RoomID roomID)
        {
            base.Init(home, roomID);

            foreach (var spot in _spotObjects) spot.Init();
            // Only alpha is zeroed, keeping RGB, so Appear's fade to 1 starts from invisible.
            foreach (var renderer in _fadeRenderers) renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, 0.0f);
        }

        public Sequence Appear()
        {
            // Killing without completing skips the old sequence's OnComplete, so an interrupted
            // Disappear never hides its spots.
            _sequence?.Kill();
            Sequence move = DOTween.Sequence(transform);

            foreach (var spotObject in _spotObjects)
            {
                // Callbacks joined before any tween sit at time 0, so they fire as the sequence
                // starts.
                move.JoinCallback(() =>
                {
                    spotObject.Show();
                    spotObject.Interactable = true;
                });
            }

            foreach (var shining in _shiningObjects)
            {
                move.JoinCallback(() => shining.ExitUnactive());
            }

            foreach (var renderer in _fadeRenderers)
            {
                // Every renderer joins at time 0: glitch drops to 0 over 0.5s while alpha rises
                // over 1s, so Appear lasts 1s.
                move.Join(renderer.material.DOFloat(0.0f, "_GlitchPower", 0.5f).SetEase(Ease.OutQuad));
                move.Join(renderer.DOFade(1.0f, 1f).SetEase(Ease.OutQuad));
            }

            move.OnComplete(() =>
            {
                // Clearing here lets the next call find nothing to kill.
                _sequence = null;
            })
            .Play();

            _sequence = move;

            return move;
        }

        public Sequence Disappear()
        {
            _sequence?.Kill();
            Sequence move = DOTween.Sequence(transform);

            foreach (var spotObject in _spotObjects)
            {
                move.JoinCallback(() => spotObject.Interactable = false);
            }

            foreach (var shining in _shiningObjects)
            {
                move.JoinCallback(() => shining.ExitActive());
            }

            foreach (var renderer in _fadeRenderers)
            {
                // Join starts at the last appended fade, staggering renderers: with two, the first
                // glitches 0–1s and fades 1–1.5s, the second glitches 1–2s and fades 2–2.5s.
                move.Join(renderer.material.DOFloat(30.0f, "_GlitchPower", 1f).SetEase(Ease.InExpo));
                move.Append(renderer.DOFade(0.0f, 0.5f).SetEase(Ease.InExpo));
            }

            move.OnComplete(() =>
            {
                // Spots are hidden only after all fades finish.
                foreach (var con in _spotObjects) { con.Hide(); }
                _sequence = null;
            })
            .Play();

            _sequence = move;

            return move;
        }

        public override Transform GetCharacterSetPoint(int setPointID) => _setPoints[(SetPointID)setPointID];

        public override async UniTask<bool> Enter()
        {
            {
                gameObject.SetActive(true); // the home has left the previous room and made this one current
            }
            // Enter completes only after the full Appear sequence.
            await Appear().AsyncWaitForCompletion();
            return await UniTask.FromResult(true);
        }
        public override async UniTask<bool> Exit()
        {
            await Disappear().AsyncWaitForCompletion();
            {
                gameObject.SetActive(false); // the home enters the next room
            }
            return await UniTask.FromResult(true);
        }

        /// <summary>
        /// Toiletが有効なタイミングで実行されるお掃除ちゃん
        /// </summary>
        public void RefreshTimely()
        {
            // Both guards must pass, or the machine spot and flag keep their previous values.
            if (MultiverseSystem.CurrentMultiverse.CurrentTime != TimeID.Present) return;
            if (HomeManager.Instance.CurrentRoom != this) return;

            if (ToiletUtility.TryGetIridescentMachineInteractor(out var iridiscentMachineInteractor))
            {
                // スポットの解放
                var machine = _spotObjects.OfType<PoolMachine>().FirstOrDefault();
                machine.Interactable = true;

                // The flag is false while an interactor exists and true otherwise, always opposite
                // to the machine's Interactable.
                HomeRoomGameState.FlagSPTakaMapKun = false;
            }
            else
            {
                // スポットの封印
                var machine = _spotObjects.OfType<PoolMachine>().FirstOrDefault();
                machine.Interactable = false;

                HomeRoomGameState.FlagSPTakaMapKun = true;
            }
        }
        #endregion
    }
}
