/*
 * Drives one store sector: its character set points, an endless bob of the whole sector, fade-in
 * animations for decorative sprites, and the interactability of the spot objects inside it. Init
 * feeds the set points to SetPointFactory, assigns sorting layers, prepares the town exit sign
 * fade, and ties the spot objects to player-status events. Enter runs on each arrival: it restarts
 * the bob and replays the sprite fades from stored positions. ConvenienceStoreCounter shows a
 * hover bubble and opens the store shop, but only while Interactable is true.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace Obmelia.PlayScene.ConvenienceStore.MainSector
{
    public class ConvenienceStoreMainSector : ConvenienceStoreSector
    {
        [SerializeField]
        public SerializedDictionary<SetPointID, Transform> _setPoints;

        [Space]
        [SerializeField]
        public List<SortingGroup> _sortableObjects;

        [SerializeField]
        public List<SpotObject> _spotObjects;

        [SerializeField]
        public List<SpriteRenderer> _fadeRenderers;

        [Space]
        [SerializeField]
        public MovePoint _townMovePoint;

        [Space]
        [SerializeField]
        public SpriteRenderer _townMoveSpriteRenderer;

        public Sequence _sequence;
        public Sequence _townMoveSpriteSequence;

        /// <summary>
        /// Holds each fade renderer's local position from its first Enter, so later entries can
        /// restore it before rising again.
        /// </summary>
        private readonly Dictionary<SpriteRenderer, Vector3> _fadeOriginalPositions = new();

        public override string Name => "마트 내부";

        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(ConvenienceStore convenienceStore)
        {
            base.Init(convenienceStore);

            // The looping bob is built once here and replayed on every Enter through Restart.
            _sequence = Sequence_Show();

            // Set point objects come from _setPoints.Values and the ID queue comes from
            // _setPoints.Keys; the factory then assigns set points round-robin.
            SetPointFactory.SetPoints(_setPoints.Values.Select(transform => new SetPoint(this, transform)).ToArray());
            SetPointFactory.SortedNextQueue(new Queue<SetPointID>(_setPoints.Keys));
            SetPointFactory.RoundRobinSetPoint(true);

            // Every sorting group gets a layer name computed from this sector's layoutID.
            _sortableObjects.Do(sortableObject => sortableObject.sortingLayerName = Layoutable.CalculateSortingLayerName(layoutID, true));
            // When the town move point fires, the exit sign fade-in is built and kept in
            // _townMoveSpriteSequence, which Enter later links to this GameObject.
            _townMovePoint._action = () =>
            {
                _townMoveSpriteSequence = Sequence_FadeShow(_townMoveSpriteRenderer);
            };

            // Each spot object subscribes to three player statuses. AbleToMove and
            // AbleDoSpotObject turn Interactable on for every spot object in the list, and
            // DisableDoSpotObject turns it off for all of them.
            _spotObjects.Do(spotObject =>
            {
                spotObject.Subscribe(nameof(PlayerStatusSubscribeTime.AbleToMove), spotObject =>
                {
                    _spotObjects.Do(spotObject => spotObject.Interactable = true);
                });
                spotObject.Subscribe(nameof(PlayerStatusSubscribeTime.DisableDoSpotObject), spotObject =>
                {
                    _spotObjects.Do(spotObject => spotObject.Interactable = false);
                });
                spotObject.Subscribe(nameof(PlayerStatusSubscribeTime.AbleDoSpotObject), spotObject =>
                {
                    _spotObjects.Do(spotObject => spotObject.Interactable = true);
                });
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Transform GetCharacterSetPoint(int setPointID) => _setPoints[(SetPointID)setPointID];

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask<bool> Enter()
        {
            var success = await base.Enter();

            if (success == false)
            {
                return false;
            }

            // Restart replays the bob from its first callback, which snaps the sector back to its
            // captured position, so the offset does not build up across entries.
            _sequence?.SetLink(gameObject).Restart();

            _townMoveSpriteSequence.SetLink(gameObject);

            foreach (var spriteRenderer in _fadeRenderers)
            {
                // The first entry records the position and later entries restore it. A renderer at
                // y 0 rises to 0.1 on the first entry; on the next entry it is reset to 0 and
                // rises to 0.1 again, not to 0.2.
                if (_fadeOriginalPositions.TryGetValue(spriteRenderer, out var originalPosition))
                {
                    spriteRenderer.transform.localPosition = originalPosition;
                }
                else
                {
                    _fadeOriginalPositions[spriteRenderer] = spriteRenderer.transform.localPosition;
                }

                spriteRenderer.color = new(1f, 1f, 1f, 0f);

                var sequence = DOTween.Sequence();

                sequence.Append(spriteRenderer.DOFade(1f, 0.25f));
                sequence.Join(spriteRenderer.transform.DOLocalMoveY(0.1f, 0.25f).SetRelative());
                sequence.AppendInterval(0.05f);

                sequence.SetLink(gameObject);
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask<bool> Exit()
        {
            var success = await base.Exit();

            if (success == false)
            {
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Sequence Sequence_FadeShow(SpriteRenderer spriteRenderer)
        {
            var originalPosition = spriteRenderer.transform.localPosition;

            var sequence = DOTween.Sequence();

            // The fade and rise are started as separate tweens inside the callback. The sequence
            // itself therefore finishes right after the callback, while the sprite keeps animating
            // for 0.5 s from the position captured when the sequence was built.
            sequence.AppendCallback(() =>
            {
                spriteRenderer.transform.localPosition = originalPosition;

                var color = new Color(1f, 1f, 1f, 1f);

                // Zero-duration tweens snap the colour to opaque white and then to alpha 0, so the
                // fade always starts from invisible.
                spriteRenderer.DOColor(color, 0f);
                spriteRenderer.DOFade(0f, 0f);

                spriteRenderer.DOFade(1f, 0.5f);
                spriteRenderer.transform.DOLocalMoveY(0.1f, 0.5f).SetRelative();
            });

            return sequence;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Sequence Sequence_FadeHide(SpriteRenderer spriteRenderer)
        {
            // Restores the position captured at build time, then runs a 0.5 s alpha tween to 1
            // joined with a 0.1 drop. Finally it snaps the colour to white with alpha 0.
            var originalPosition = spriteRenderer.transform.localPosition;

            var sequence = DOTween.Sequence();

            sequence.AppendCallback(() =>
            {
                spriteRenderer.transform.localPosition = originalPosition;
            });

            sequence.Append(spriteRenderer.DOFade(1f, 0.5f));
            sequence.Join(spriteRenderer.transform.DOLocalMoveY(-0.1f, 0.5f).SetRelative());
            sequence.AppendCallback(() =>
            {
                var color = new Color(1f, 1f, 1f, 1f);

                spriteRenderer.DOColor(color, 0f);
                spriteRenderer.DOFade(0f, 0f);
            });

            return sequence;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Sequence Sequence_Show()
        {
            // The callback returns the sector to the position captured here, then the sector rises
            // 0.124 over 0.5 s; -1 loops with Yoyo make it bob up and down without end.
            var originalPosition = transform.localPosition;

            var sequence = DOTween.Sequence();

            sequence.AppendCallback(() =>
            {
                transform.localPosition = originalPosition;
            });
            sequence.Append(transform.DOLocalMoveY(0.124f, 0.5f).SetRelative());
            sequence.SetLoops(-1, LoopType.Yoyo);

            return sequence;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Sequence Sequence_Hide()
        {
            // Built exactly like Sequence_Show.
            var originalPosition = transform.localPosition;

            var sequence = DOTween.Sequence();

            sequence.AppendCallback(() =>
            {
                transform.localPosition = originalPosition;
            });
            sequence.Append(transform.DOLocalMoveY(0.124f, 0.5f).SetRelative());
            sequence.SetLoops(-1, LoopType.Yoyo);

            return sequence;
        }
    }

    /// <summary>
    /// While Interactable is true, hovering shows the bubble and clicking opens the store shop
    /// through ShopManager.
    /// </summary>
    public class ConvenienceStoreCounter : SpotObject, IInitializable, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public GameObject _bubble;

        /// <summary>
        /// Starts false, so hover and click do nothing until something sets Interactable to true.
        /// </summary>
        public bool _interactable;

        public override bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _interactable;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _interactable = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            // The bubble starts hidden; only pointer enter shows it.
            _bubble.SetActive(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (Interactable == false)
            {
                return;
            }

            _bubble.SetActive(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerExit(PointerEventData eventData)
        {
            if (Interactable == false)
            {
                return;
            }

            _bubble.SetActive(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerClick(PointerEventData eventData)
        {
            if (Interactable == false)
            {
                return;
            }

            ShopManager.Inst.ConvenienceStore.Open();
        }
    }
}
