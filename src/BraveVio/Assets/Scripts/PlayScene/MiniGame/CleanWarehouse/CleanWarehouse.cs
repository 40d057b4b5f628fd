/*
 * Runs a drag-and-drop mini-game where trash pieces are dragged into a box. Init loads the
 * sprites, gathers the pieces and links them and the box back here. A piece press calls StartDrag,
 * which saves the piece's position and starts a looping fade, and the box reports hover through
 * SetIsOnBox. MiniGameLogic then shrinks the piece away or sends it back. Ready polls IsInBoxes
 * until every flag is true and then closes, while Refresh re-rolls sprites and shuffles sibling
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.CleanWarehouse
{
    public partial class CleanWarehouse : MiniGameBase, IRefreshable
    {
        [Space] [SerializeField] public RectTransform _floorRectTransform;
        /// <summary>
        /// Keyed by each piece's ID as read before Init overwrites it with the sibling index;
        /// duplicate IDs make ToDictionary throw.
        /// </summary>
        [SerializeField] public Dictionary<int, WarehouseTrash> _trashes = new();
        [SerializeField] public Dictionary<TrashImageID, Sprite> _trashSprites;

        [Space] [SerializeField] public RectTransform _boxInsideRectTransform;
        [SerializeField] public CleanWarehouseBox _box;

        [Space] [SerializeField] public AudioClip _grapAudioClip;
        [SerializeField] public AudioClip _putInAudioClip;

        public readonly Dictionary<int, bool> IsInBoxes = new();

        public Vector3 _draggingTrashOriginalPosition;
        public WarehouseTrash _draggingWarehouseTrash;
        public bool _isOnBox;

        public override string Name => "お倉庫ゴミ";
        public override MiniGameType Type => MiniGameType.Warehouse;
        public override string GuideText => GetText("ボックスにゴミを集める");

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);

            _box.Init(this);

            // Each sprite name must be a TrashImageID member or Enum.Parse throws.
            _trashSprites = Resources.LoadAll<Sprite>("Sprites/MiniGame/CleanWarehouse/Parts/WarehouseTrash")
                .ToDictionary(_ => Enum.Parse<TrashImageID>(_.name));
            _trashes = _boxInsideRectTransform.GetComponentsInChildren<WarehouseTrash>(true)
                .ToDictionary(_ => _.ID);
            foreach (WarehouseTrash warehouseTrash in _trashes.Values)
            {
                warehouseTrash.Init(this, warehouseTrash.transform.GetSiblingIndex());
            }
        }

        public Sprite GetTrashSprite(TrashImageID trashImageID)
        {
            return _trashSprites[trashImageID];
        }

        public override async UniTask Ready()
        {
            await base.Ready();

            await PrepareScreen();

            // Polled once per frame; an empty dictionary passes All at once.
            while (IsInBoxes.Values.All(_ => _) == false)
            {
                await UniTask.Yield();
            }

            CloseAsync().Forget();
        }

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();
            // Stops the looping fade that StartDrag put on the held piece's image, if a piece is
            // held.
            if (_draggingWarehouseTrash != null)
            {
                _draggingWarehouseTrash._image.DOKill();
            }
        }

        public void MiniGameLogic()
        {
            if (_isOnBox == false)
            {
                ResetDraggingTrash();
                return;
            }
            
            // Size and scale shrink to zero together over 0.2 s. The completion callback reads the
            // field when it runs, so a piece picked up within that time is the one whose drag
            // point gets hidden.
            DOTween.Sequence()
                .Join(_draggingWarehouseTrash.RectTransform.DOSizeDelta(Vector2.zero, 0.2f))
                .Join(_draggingWarehouseTrash.RectTransform.DOScale(Vector3.zero, 0.2f))
                .OnComplete(() => _draggingWarehouseTrash._dragPoint.SetActive(false));
            // The flag is set at once, before the shrink finishes.
            IsInBoxes[_draggingWarehouseTrash.ID] = true;
            PlayOneShotSe(_putInAudioClip);
        }
        
        public void ResetDraggingTrash()
        {
            if (_draggingWarehouseTrash == null)
            {
                return;
            }

            // Restores only position and drag point; scale, parent and the running fade stay as
            // they are.
            _draggingWarehouseTrash.RectTransform.position = _draggingTrashOriginalPosition;
            _draggingWarehouseTrash.SetActiveDragPoint(false);
            _draggingWarehouseTrash = null;
        }

        public void StartDrag(WarehouseTrash warehouseTrash)
        {
            _draggingWarehouseTrash?.SetActiveDragPoint(false);
            _draggingWarehouseTrash = warehouseTrash;

            // Saved before SetParent, which keeps world position by default.
            _draggingTrashOriginalPosition = warehouseTrash.RectTransform.position;
            _draggingWarehouseTrash.RectTransform.localScale = Vector3.one * 1.2f;
            _draggingWarehouseTrash.RectTransform.SetParent(transform);
            _draggingWarehouseTrash.SetActiveDragPoint(true);
            // Fades alpha to 0.7 over 1 s and back, looping indefinitely (-1) until DOKill stops
            // it.
            _draggingWarehouseTrash._image.DOFade(0.7f, 1.0f).SetLoops(-1, LoopType.Yoyo);
            
            PlayOneShotSe(_grapAudioClip);
        }

        public void SetIsOnBox(bool isOnBox)
        {
            _isOnBox = isOnBox;
        }

        public bool Refresh()
        {
            // First pass centres each piece, assigns a random sprite and moves it under the floor.
            // GetComponentInChildren<Transform> returns the piece's own Transform. Image
            // visibility and size delta are not reset here.
            for (var index = 0; index < _trashes.Count; index++)
            {
                var trash = _trashes.ElementAt(index);
                trash.Value.RectTransform.localPosition = Vector3.zero;
                trash.Value.Init(_trashSprites.ElementAt((int)this.GenerateRandom(0, _trashSprites.Count)).Key);
                trash.Value.GetComponentInChildren<Transform>().localScale = Vector3.one;
                trash.Value.GetComponentInChildren<Transform>().SetParent(_floorRectTransform);
            }

            List<WarehouseTrash> _tmp = _trashes.Values.ToList();
            // Swap shuffle; integer Random.Range excludes its upper bound, giving indexes
            // 0..Count-1.
            for (var i = 0; i < _tmp.Count; i++)
            {
                var rnd = UnityEngine.Random.Range(0, _tmp.Count);
                var tmp = _tmp[rnd];
                _tmp[rnd] = _tmp[i];
                _tmp[i] = tmp;
            }

            // Second pass re-rolls sprites and appends every piece to the box container in
            // shuffled order, leaving IDs as they were.
            for (var index = 0; index < _tmp.Count; index++)
            {
                var trash = _tmp[index];
                trash.Init(_trashSprites.ElementAt((int)this.GenerateRandom(0, _trashSprites.Count)).Key);
                trash.RectTransform.localScale = Vector3.one;
                trash.RectTransform.SetParent(_boxInsideRectTransform);
            }
            
            return true;
        }
    }
}
