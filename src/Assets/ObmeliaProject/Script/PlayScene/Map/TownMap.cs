/*
 * Runs the town map. Init wires every spot button except the two store spots to open its monologue
 * screen and move the character there. Enter fades the map art in after the clearance screen
 * hides, then starts the lighthouse and cloud animations; Exit fades everything out and waits for
 * it. TownMove is static and works on whatever map the scene holds as current: it moves the
 * character instantly, fades each spot's swap sprite over 1 s, and keeps input locked until the
 * time-slot-specific highlight updates finish. Only the two hospital spots refresh when the time
 * slot changes.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
#pragma warning disable CS0649

namespace Obmelia.PlayScene
{
    public class Town : Map
    {
        /// <summary>
        /// Art that the show and hide sequences fade together over 0.75 s.
        /// </summary>
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;
        [SerializeField] public Animator _cloudAnimator;
        [SerializeField] public Animator _lightHouseAnimator;

        [Space]
        [SerializeField] public SerializedDictionary<SpotID, MapSpot> _mapSpots;

        /// <summary>
        /// The current enter or exit tween; Exit kills it before replacing it with the hide
        /// sequence.
        /// </summary>
        public Sequence _sequence;
        /// <summary>
        /// Filled by Init, so a second Init call would add the hospital spots again and attach
        /// every button listener twice.
        /// </summary>
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        public override void Init(MapID mapID)
        {
            // Listeners fire in the order added: the monologue screen opens, then TownMove runs,
            // then the optional HitBuilding reaction.
            foreach (var (key, value) in _mapSpots)
            {
                if (key is SpotID.store_townHotel or SpotID.store_hospital)
                {
                    continue;
                }

                value._button.onClick.AddListener(() => ScreenUI.ShowScreen(ScreenID.monologue, key));
                value._button.onClick.AddListener(() => { TownMove(key); });

                var _hit = value.GetComponent<HitBuilding>();

                if (_hit is not null)
                {
                    value._button.onClick.AddListener(_hit.Hit);
                }
            }

            // The indexer needs both hospital spots to be keys in _mapSpots; these two are the
            // only spots RefreshTimely reaches.
            TimelyRefreshes.Add(_mapSpots[SpotID.hospital]);
            TimelyRefreshes.Add(_mapSpots[SpotID.town_hospital]);
        }

        public override void ApplyPlayData()
        {
            foreach (var mapSpot in _mapSpots.Values)
            {
                mapSpot.ApplyPlayData();
            }
        }

        public override void SetAlarm(SpotID spotID, bool isActive)
        {
            _mapSpots[spotID].SetAlarm(isActive);
        }

        public override async UniTask<bool> Enter()
        {
            // Art starts fully transparent, and the lighthouse stays off until the fade-in
            // completes.
            foreach (var spriteRenderer in _fadeRenderers)
            {
                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0.0f);
            }

            _lightHouseAnimator.enabled = false;

            foreach (var spriteRenderer in _fadeRenderers)
            {
                // DOKill(true) completes and removes any tween still running on each renderer,
                // such as a hide fade from an earlier Exit.
                spriteRenderer.DOKill(true);
            }

            // Nothing is built until the clearance screen has hidden.
            await ScreenUI.WaitHideAsync(ScreenID.clearance, true);

            // Timeline: the art fades in over 0.75 s. At 0.75 s the lighthouse restarts and the
            // cloud plays dayCloud in slots 0 and 5 or nightCloud otherwise. The cloud renderer's
            // 0.5 s fade is joined at that callback's position.
            _sequence = DOTween.Sequence();
            _sequence.Append(CreateShowSequence());
            _sequence.AppendCallback(() =>
            {
                _lightHouseAnimator.enabled = true;

                if ((int)Time.current == 0 || (int)Time.current == 5)
                {
                    _cloudAnimator.Play("dayCloud");
                }
                else
                {
                    _cloudAnimator.Play("nightCloud");
                }
            });
            _sequence.Join(_cloudAnimator.GetComponent<SpriteRenderer>()?.DOFade(1.0f,0.5f));
            _sequence.SetLink(gameObject);

            // The scene is enabled as soon as the sequence is built; Enter returns without waiting
            // for the fade.
            PlayScene.Scene.Enable = true;

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            // The scene is disabled first, before the hide fade runs.
            PlayScene.Scene.Enable = false;

            _sequence.Kill();
            _lightHouseAnimator.enabled = false;

            foreach (var spriteRenderer in _fadeRenderers)
            {
                spriteRenderer.DOKill(true);
            }

            // The 0.75 s hide fade and the 0.5 s cloud fade start together, so Exit returns after
            // about 0.75 s.
            _sequence = CreateHideSequence();
            _sequence.Join(_cloudAnimator.GetComponent<SpriteRenderer>()?.DOFade(0.0f,0.5f));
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
        /// Being static, it reaches the town through PlayScene.Scene._currentMap, and spotID must
        /// be a key there. Input stays locked until the final callback after the 1 s swap fades.
        /// </summary>
        public static void TownMove(SpotID spotID)
        {
            PlayScene.Scene._lockInput = true;

            PlayScene.Scene.Char.transform.position = PlayScene.Scene._currentMap._mapSpots[spotID].transform.position;
            PlayScene.Scene.Char._pickedUpPlant?.PlantFollow();

            PlayScene.Scene._mapSpots.Shuffle();
            PlayScene.Scene._lockSequence = DOTween.Sequence();
            var sequence = PlayScene.Scene._lockSequence;
            var temp = PlayScene.Scene._currentMap._mapSpots[spotID];

            // duration * 2 gives each spot's swap fade 1 s. All of them are joined at time 0, so
            // they run in parallel.
            float duration = 0.5f;
            foreach (var (key, value) in PlayScene.Scene._currentMap._mapSpots)
            {
                if (key is SpotID.store_townHotel or SpotID.store_hospital)
                {
                    continue;
                }

                sequence.Join(value.CreateShowSwapSpriteFadeSequence(duration * 2));
            }

            // Even slots: at time 0 the character is set upright, the target spot is highlighted
            // and every other spot is unhighlighted; input unlocks once the 1 s fades end.
            if ((int)Time.current % 2 is not 1)
            {
                sequence.JoinCallback(() =>
                {
                    PlayScene.Scene.Char.transform.rotation = Quaternion.Euler(0, 0, 0);

                    temp?.ReSetSwap();
                    temp?.Highlight();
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

                        if (value._spotInfo._spotID != spotID)
                        {
                            value.Unhighlight();
                        }
                    }
                });
                sequence.AppendCallback(() => { PlayScene.Scene._lockInput = false; });
            }
            else
            {
                // Odd slots invert this. At time 0 the character is turned 180 degrees and every
                // spot is unhighlighted. After the fades, every other spot is highlighted and the
                // target is unhighlighted, then the character turns back and input unlocks.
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

                        value.Unhighlight();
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

                        if (value._spotInfo._spotID != spotID)
                        {
                            value.Highlight();
                        }
                    }

                    temp?.ReSetSwap();
                    temp?.Unhighlight();
                });

                sequence.AppendCallback(() =>
                {
                    PlayScene.Scene.Char.transform.rotation = Quaternion.Euler(0, 0, 0);
                });
                sequence.AppendCallback(() => { PlayScene.Scene._lockInput = false; });
            }

            // The lock sequence is killed if the scene's GameObject is destroyed.
            sequence.SetLink(PlayScene.Scene._gameObject);
        }

        /// <summary>
        /// All renderer fades are joined, so the sequence lasts 0.75 s whatever the count; an empty
        /// list gives an empty sequence.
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
