/*
 * Runs a drag-and-drop cleanup game. The dirty blanket is dropped on the bucket, the new blanket
 * is dropped on the bed, and trash pieces report their own removal through the static
 * BedTrash.OnTrashRemoved event. MiniGameLogic runs both blanket checks; each check either tests
 * hover and starts a drag, or moves the dragged blanket with the pointer and resolves the drop
 * when the button is released. The drag fields, _dragOffset and the single bucket tween in
 * _bucketSequence are shared by all of these paths. The game counts as clear once RemainTrashes is
 * empty, whatever the blankets' state.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanBed
{
    public partial class CleanBed : MiniGameBase, IRefreshable
    {
        [Space][SerializeField] public GraphicRaycaster _graphicRaycaster;

        [Space][SerializeField] public GameObject _bed;
        [SerializeField] public List<BedTrash> _bedTrashes;
        [SerializeField] public NewBlanket _newBlanket;
        [SerializeField] public DirtyBlanket _dirtyBlanket;
        [SerializeField] public Image _bucketImage;
        [SerializeField] public GameObject _bedBlanket;

        /// <summary>
        /// Both sprite dictionaries are indexed directly, so a TrashID with no entry throws
        /// KeyNotFoundException.
        /// </summary>
        [Space][SerializeField] public Dictionary<TrashID, Sprite> _trashSprites;
        [SerializeField] public Dictionary<TrashID, Sprite> _highlightTrashSprites;

        [Space] [SerializeField] public AudioClip _removeBlanketAudioClip;
        [SerializeField] public AudioClip _newBlanketAudioClip;
        [SerializeField] public AudioClip _removeTrashAudioClip;

        public override string Name => "Clean Bed";
        public override MiniGameType Type => MiniGameType.CleanBed;

        public override string GuideText => "Eliminate every dirty blanket and trash\non the bed";

        /// <summary>
        /// The bucket's origin is an anchored UI position, but the blankets' origins are world
        /// positions, and each is written back the same way it was read.
        /// </summary>
        public Vector2 _originalBucketPosition;
        public Vector2 _originalDirtyBlanketPosition;
        public Vector2 _originalNewBlanketPosition;

        /// <summary>
        /// This is the offset from the pointer's world point to the blanket's position at drag
        /// start, so the blanket keeps its grip point instead of jumping under the cursor. For
        /// example, a blanket at (2,1) grabbed at (2.5,1) gives an offset of (-0.5,0), and when the
        /// pointer moves to (3,2) the blanket is placed at (2.5,2).
        /// </summary>
        public Vector2 _dragOffset;

        /// <summary>
        /// At most one of these is non-null: each StartDrag sets one and clears the other, and
        /// ResetDrag clears both.
        /// </summary>
        public DirtyBlanket _draggingDirtyBlanket;
        public NewBlanket _draggingNewBlanket;

        /// <summary>
        /// Every bucket motion goes through this one sequence, and each new sequence kills the
        /// previous one so that two tweens never drive the bucket's position at once.
        /// </summary>
        public Sequence _bucketSequence;

        /// <summary>
        /// Holds the trash not yet removed; IsClear tests only whether it is empty.
        /// </summary>
        public readonly List<BedTrash> RemainTrashes = new();

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);

            // The bed blanket stays hidden at the start and appears as a drop target while the new
            // blanket is dragged.
            _bedBlanket.SetActive(false);

            _originalBucketPosition = _bucketImage.rectTransform.anchoredPosition;
            _originalDirtyBlanketPosition = _dirtyBlanket.transform.position;
            _originalNewBlanketPosition = _newBlanket.transform.position;

            _dirtyBlanket.Init(this);
            _newBlanket.Init(this);

            // The list is cleared first so that a repeated Init does not add the same trash twice.
            RemainTrashes.Clear();
            foreach (var bedTrash in _bedTrashes)
            {
                bedTrash.Init(this);
                RemainTrashes.Add(bedTrash);
            }
        }

        public Sprite GetTrashSprite(TrashID trashID)
        {
            return _trashSprites[trashID];
        }

        public Sprite GetHighlightTrashSprite(TrashID trashID)
        {
            return _highlightTrashSprites[trashID];
        }

        public override async UniTask Ready()
        {
            await base.Ready();
            // The game waits half a second after the base Ready before switching to Playing.
            await UniTask.Delay(TimeSpan.FromSeconds(0.5f));
            _miniGameProcess = MiniGameProcess.Playing;
            
            // Removing before adding keeps exactly one subscription if Ready runs again. The event
            // is static, so EndMiniGameProcess must unsubscribe to stop removals reaching this
            // instance after the game ends.
            BedTrash.OnTrashRemoved -= RemoveTrash;
            BedTrash.OnTrashRemoved += RemoveTrash;
        }

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();

            BedTrash.OnTrashRemoved -= RemoveTrash;
        }

        public void MiniGameLogic()
        {
            CheckDirtyBlanketInteraction();
            CheckNewBlanketInteraction();
        }

        public void RemoveTrash(BedTrash bedTrash)
        {
            // List.Remove does nothing for trash already removed, so a repeated event does not
            // throw, though the sound still plays.
            RemainTrashes.Remove(bedTrash);
            GameManager.Instance.SFXManager.PlaySFXUnimportant(_removeTrashAudioClip);
        }

        public void StartDrag(DirtyBlanket dirtyBlanket)
        {
            _draggingDirtyBlanket = dirtyBlanket;
            _draggingNewBlanket = null;
            GameManager.Instance.SFXManager.PlaySFXUnimportant(_removeBlanketAudioClip);

            // This projects the mouse's screen position onto the plane of the blanket's own rect
            // to get a world point.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(dirtyBlanket.RectTransform,
                Input.mousePosition, Camera.main, out var worldPoint);
            _dragOffset = dirtyBlanket.transform.position - worldPoint;

            // Starting a drag tweens the bucket back to its stored anchored position over 1.5
            // seconds, replacing any shake in progress.
            HideBucketSequence();
            dirtyBlanket.SetActiveDragPoint(true);
        }

        public void StartDrag(NewBlanket newBlanket)
        {
            _draggingDirtyBlanket = null;
            _draggingNewBlanket = newBlanket;
            GameManager.Instance.SFXManager.PlaySFXUnimportant(_newBlanketAudioClip);

            RectTransformUtility.ScreenPointToWorldPointInRectangle(newBlanket.RectTransform,
                Input.mousePosition, Camera.main, out var worldPoint);
            _dragOffset = newBlanket.transform.position - worldPoint;

            HideBucketSequence();
            newBlanket.SetActiveDragPoint(true);
            // The bed blanket is shown as the drop target while dragging; the release path in
            // CheckNewBlanketInteraction hides it again.
            _bedBlanket.SetActive(true);
        }

        public void ResetDrag()
        {
            _draggingDirtyBlanket = null;
            _draggingNewBlanket = null;
        }

        public bool IsClear()
        {
            return RemainTrashes.Count == 0;
        }

        public Sequence HideBucketSequence()
        {
            _bucketSequence?.Kill();

            _bucketSequence = DOTween.Sequence();
            _bucketSequence.Append(_bucketImage.rectTransform.DOAnchorPos(_originalBucketPosition, 1.5f));

            return _bucketSequence;
        }

        public bool Refresh()
        {
            // Every trash piece is reset to plain visuals, and then only one piece is highlighted.
            _bedTrashes.ForEach(bedTrash =>
            {
                bedTrash.SetImageColor(Color.white);
                bedTrash.SetImageMaterial(null);
            });

            bool clear = IsClear();
            if (!clear)
            {
                // Find returns the first piece with IsTrash in list order, so the order of
                // _bedTrashes decides which piece glows next.
                var clickableTrash = _bedTrashes.Find(trash => trash.IsTrash);
                clickableTrash.SetImageColor(Color.yellow);
                clickableTrash.SetImageMaterial(_glowMaterial);
            }

            return clear;
        }

        private void CheckDirtyBlanketInteraction()
        {
            if (_draggingDirtyBlanket is null)
            {
                // GetMouseButtonDown is true only in the frame the button goes down, so holding
                // the button over the blanket does not restart a drag.
                bool mouseDown = Input.GetMouseButtonDown(0);
                List<RaycastResult> raycastResults = new List<RaycastResult>();

                _graphicRaycaster.Raycast(new(EventSystem.current)
                {
                    position = Input.mousePosition
                }, raycastResults);

                // Hover counts only when the raycast hits the blanket's image object itself, not
                // another graphic in its hierarchy.
                bool isOverlapping = raycastResults.Exists(raycastResult =>
                    raycastResult.gameObject == _dirtyBlanket._image.gameObject);

                if (isOverlapping)
                {
                    _dirtyBlanket._image.sprite = _dirtyBlanket._highlightSprite;

                    if (mouseDown)
                    {
                        StartDrag(_dirtyBlanket);
                    }
                }
                else
                {
                    _dirtyBlanket._image.sprite = _dirtyBlanket._normalSprite;
                }
            }
            else
            {
                // While dragging, the pointer is projected onto the bed's rect rather than the
                // blanket's, so the blanket moves across the bed's plane.
                RectTransformUtility.ScreenPointToWorldPointInRectangle(_bed.GetComponent<RectTransform>(),
                    Input.mousePosition, Camera.main, out var worldPoint);

                var destination = (Vector2)worldPoint + _dragOffset;

                _dirtyBlanket.transform.position = destination;

                bool isDragging = Input.GetMouseButton(0);

                // While the button is held, the blanket only follows the pointer; the frame of
                // release falls through to the drop handling below.
                if (isDragging)
                {
                    return;
                }

                _dirtyBlanket.SetActiveDragPoint(false);

                List<RaycastResult> raycastResults = new List<RaycastResult>();

                _graphicRaycaster.Raycast(new(EventSystem.current)
                {
                    position = Input.mousePosition
                }, raycastResults);

                // The drop target is whatever lies under the pointer at release; only a hit on the
                // bucket image counts.
                bool isOverlapping = raycastResults.Exists(raycastResult =>
                    raycastResult.gameObject == _bucketImage.gameObject);

                if (isOverlapping)
                {
                    PutIntoBucketAnimation();
                }
                else
                {
                    MoveOriginalPositionDirtyBlanket();
                }
            }
        }

        private void CheckNewBlanketInteraction()
        {
            if (_draggingNewBlanket is null)
            {
                bool mouseDown = Input.GetMouseButtonDown(0);
                List<RaycastResult> raycastResults = new List<RaycastResult>();
                _graphicRaycaster.Raycast(new(EventSystem.current)
                {
                    position = Input.mousePosition
                }, raycastResults);

                bool isOverlapping = raycastResults.Exists(raycastResult =>
                    raycastResult.gameObject == _newBlanket._image.gameObject);

                if (isOverlapping)
                {
                    _newBlanket._image.sprite = _newBlanket._highlightSprite;

                    if (mouseDown)
                    {
                        StartDrag(_newBlanket);
                    }
                }
                else
                {
                    _newBlanket._image.sprite = _newBlanket._normalSprite;
                }
            }
            else
            {
                RectTransformUtility.ScreenPointToWorldPointInRectangle(_bed.GetComponent<RectTransform>(),
                    Input.mousePosition, Camera.main, out var worldPoint);

                var destination = (Vector2)worldPoint + _dragOffset;

                _newBlanket.transform.position = destination;

                bool isDragging = Input.GetMouseButton(0);

                if (isDragging)
                {
                    return;
                }

                _newBlanket.SetActiveDragPoint(false);

                List<RaycastResult> raycastResults = new List<RaycastResult>();

                _graphicRaycaster.Raycast(new(EventSystem.current)
                {
                    position = Input.mousePosition
                }, raycastResults);

                bool isOverlapping = raycastResults.Exists(raycastResult =>
                    raycastResult.gameObject == _bedBlanket.gameObject);

                // The bed blanket is hidden only after the raycast, which needs it active to be
                // hit; PutBedBlanketAnimation shows it again when the drop lands.
                _bedBlanket.SetActive(false);

                if (isOverlapping)
                {
                    PutBedBlanketAnimation();
                }
                else
                {
                    MoveOriginalPositionNewBlanket();
                }
            }
        }

        private void PutIntoBucketAnimation()
        {
            // The blanket snaps back to its origin and stays hidden until the bucket shake
            // completes.
            _dirtyBlanket.transform.position = _originalDirtyBlanketPosition;
            _draggingDirtyBlanket.gameObject.SetActive(false);

            _bucketSequence?.Kill();

            _bucketSequence = DOTween.Sequence();

            // The shake lasts 1.5 seconds with a strength of 5, 10 vibrations and a randomness of
            // 90.
            _bucketSequence.Append(_bucketImage.rectTransform.DOShakeAnchorPos(1.5f, 5f, 10, 90));

            // On completion the return tween replaces _bucketSequence, so any later Kill stops
            // that tween rather than the finished shake.
            _bucketSequence.OnComplete(() =>
            {
                _bucketSequence = HideBucketSequence();
                _dirtyBlanket.gameObject.SetActive(true);
            });

            // ResetDrag comes last because the lines above still read _draggingDirtyBlanket.
            ResetDrag();
        }

        private void PutBedBlanketAnimation()
        {
            // On a successful drop the bed blanket stays visible as the placed blanket.
            _bedBlanket.gameObject.SetActive(true);
            
            _newBlanket.transform.position = _originalNewBlanketPosition;
            _draggingNewBlanket.gameObject.SetActive(false);

            _bucketSequence?.Kill();

            _bucketSequence = DOTween.Sequence();

            // The bucket shakes for this drop as well, through the same shared sequence.
            _bucketSequence.Append(_bucketImage.rectTransform.DOShakeAnchorPos(1.5f, 5f, 10, 90));

            _bucketSequence.OnComplete(() =>
            {
                _bucketSequence = HideBucketSequence();
                _newBlanket.gameObject.SetActive(true);
            });

            ResetDrag();
        }

        private void MoveOriginalPositionDirtyBlanket()
        {
            // A drop anywhere other than the target snaps the blanket back and ends the drag.
            _dirtyBlanket.transform.position = _originalDirtyBlanketPosition;
            ResetDrag();
        }

        private void MoveOriginalPositionNewBlanket()
        {
            // A drop anywhere other than the bed snaps the new blanket back and ends the drag.
            _newBlanket.transform.position = _originalNewBlanketPosition;
            ResetDrag();
        }
    }
}
