/*
 * Runs the second town map, which uses three move points instead of spot buttons. The hotel and
 * town points open a monologue and call this class's TownMove, while the beach point only opens a
 * monologue. Enter and Exit fade the listed renderers over 0.75 s as the first town map does, but
 * without lighthouse or cloud animation. Only the town point's MapSpot refreshes on time-slot
 * changes. ApplyPlayData and SetAlarm keep the empty Map versions.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
#pragma warning disable CS0649

namespace Obmelia.PlayScene
{
    public class Town2 : Map
    {
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;

        [Space]
        [SerializeField] public MovePoint _hotelMovePoint;
        [SerializeField] public MovePoint _beachMovePoint;

        [Space]
        [SerializeField] public MovePoint _townMovePoint;

        public Sequence _sequence;
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        public override void Init(MapID mapID)
        {
            _hotelMovePoint.OnPointerClickEvent.AddListener(() => UI.ShowScreen(ScreenID.monologue, SpotID.store_townHotel));
            _hotelMovePoint.OnPointerClickEvent.AddListener(() => TownMove(SpotID.store_townHotel));

            _beachMovePoint.OnPointerClickEvent.AddListener(() => UI.ShowScreen(ScreenID.monologue, SpotID.Lakeside));

            _townMovePoint.OnPointerClickEvent.AddListener(() => UI.ShowScreen(ScreenID.monologue, SpotID.town_hospital));
            _townMovePoint.OnPointerClickEvent.AddListener(() => TownMove(SpotID.town_hospital));

            TimelyRefreshes.Add(_townMovePoint.GetComponent<MapSpot>());
        }

        public override async UniTask<bool> Enter()
        {
            foreach (var spriteRenderer in _fadeRenderers)
            {
                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0.0f);
            }

            // DOTween.Kill(target, true) completes and removes any tween running on each renderer
            // before the clearance wait.
            foreach (var spriteRenderer in _fadeRenderers) DOTween.Kill(spriteRenderer, true);

            await UI.WaitHideAsync(ScreenID.clearance, true);

            // Unlike the first town map, the scene is enabled before the fade-in sequence is
            // created; Enter still returns without waiting for the fade.
            PlayScene.Enable = true;

            _sequence = DOTween.Sequence();
            _sequence.Append(CreateShowSequence());
            _sequence.SetLink(gameObject);

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            // The scene is disabled first, then Exit waits out the full 0.75 s hide fade.
            PlayScene.Enable = false;

            _sequence.Kill();

            foreach (var spriteRenderer in _fadeRenderers) DOTween.Kill(spriteRenderer, true);

            _sequence = CreateHideSequence();
            _sequence.SetLink(gameObject);

            await _sequence.AsyncWaitForCompletion();

            return true;
        }

        public override void RefreshTimely()
        {
            foreach (var timelyRefresh in TimelyRefreshes)
            {
                timelyRefresh.RefreshTimely();
            }
        }

        /// <summary>
        /// Same timing as the first town map's TownMove: 1 s of joined swap fades, then input
        /// unlocks. It does not shuffle the scene's spots, and it only clears swap state rather
        /// than changing highlights. The target can be store_townHotel, which the loops skip; it
        /// must still be a key of the current map's spots for the position and temp lookups.
        /// </summary>
        public static void TownMove(SpotID spotID)
        {
            PlayScene.Scene._lockInput = true;

            PlayScene.Scene.Char.transform.position = PlayScene.Scene._currentMap._mapSpots[spotID].transform.position;
            PlayScene.Scene.Char._pickedUpPlant?.PlantFollow();

            PlayScene.Scene._lockSequence = DOTween.Sequence();
            var sequence = PlayScene.Scene._lockSequence;
            var temp = PlayScene.Scene._currentMap._mapSpots[spotID];

            // duration * 2 makes each swap fade last 1 s, and all of them start at time 0.
            float duration = 0.5f;
            foreach (var (key, value) in PlayScene.Scene._currentMap._mapSpots)
            {
                if (key is SpotID.store_townHotel or SpotID.store_hospital)
                {
                    continue;
                }

                sequence.Join(value.CreateShowSwapSpriteFadeSequence(duration * 2));
            }

            // Even slots reset swap state at time 0 and unlock input after the fades.
            if ((int)Time.current % 2 is not 1)
            {
                sequence.JoinCallback(() =>
                {
                    PlayScene.Scene.Char.transform.rotation = Quaternion.Euler(0, 0, 0);

                    temp?.ReSetSwap();
                });
                sequence.JoinCallback(() =>
                {
                    foreach (var (key, value) in PlayScene.Scene._currentMap._mapSpots)
                    {
                        if (key is SpotID.store_townHotel or SpotID.store_hospital)
                        {
                            continue;
                        }

                        if (value is null)
                        {
                            continue;
                        }

                        value.ReSetSwap();
                    }
                });
                sequence.AppendCallback(() => { PlayScene.Scene._lockInput = false; });
            }
            else
            {
                // Odd slots turn the character 180 degrees and reset swaps at time 0, reset them
                // again when the fades end, then turn the character back and unlock input.
                sequence.JoinCallback(() =>
                {
                    PlayScene.Scene.Char.transform.rotation = Quaternion.Euler(0, 0, 180f);

                    foreach (var (key, value) in PlayScene.Scene._currentMap._mapSpots)
                    {
                        if (key is SpotID.store_townHotel or SpotID.store_hospital)
                        {
                            continue;
                        }

                        if (value is null)
                        {
                            continue;
                        }

                        value.ReSetSwap();
                    }
                });
                sequence.AppendCallback(() =>
                {
                    foreach (var (key, value) in PlayScene.Scene._currentMap._mapSpots)
                    {
                        if (key is SpotID.store_townHotel or SpotID.store_hospital)
                        {
                            continue;
                        }

                        if (value is null)
                        {
                            continue;
                        }

                        value.ReSetSwap();
                    }

                    temp?.ReSetSwap();
                });

                sequence.AppendCallback(() =>
                {
                    PlayScene.Scene.Char.transform.rotation = Quaternion.Euler(0, 0, 0);
                });
                sequence.AppendCallback(() => { PlayScene.Scene._lockInput = false; });
            }

            // Killed together with the scene's GameObject.
            sequence.SetLink(PlayScene.Scene._gameObject);
        }

        /// <summary>
        /// Joined fades make this 0.75 s long however many renderers are listed.
        /// </summary>
        public Sequence CreateShowSequence()
        {
            var sequence = DOTween.Sequence();

            foreach (var spriteRenderer in _fadeRenderers)
            {
                sequence.Join(spriteRenderer.DOFade(1.0f, 0.75f));
            }

            return sequence;
        }

        public Sequence CreateHideSequence()
        {
            var sequence = DOTween.Sequence();

            foreach (var spriteRenderer in _fadeRenderers)
            {
                sequence.Join(spriteRenderer.DOFade(0.0f, 0.75f));
            }

            return sequence;
        }
    }
}
