/*
 * Runs a drag-and-drop mini-game where every trash piece on the table must be dragged into a trash
 * can. Init loads the sprites, collects the pieces and links them and the can back to this object.
 * A piece calls StartDrag on pointer down, and the can reports hover through SetIsOnTrashCan.
 * MiniGameLogic then either drops the held piece in or sends it back. Ready waits until
 * IsInTrashCans holds only true values and then closes, while Refresh re-rolls sprites and
 * shuffles the pieces' sibling order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.CleanStaffRoomTable
{
    public partial class CleanStaffRoomTable : MiniGameBase, IRefreshable
    {
        [Space] [SerializeField] public RectTransform _tableRectTransform;
        /// <summary>
        /// Pieces keyed by ID, filled in Init; ToDictionary throws if two pieces share an ID.
        /// </summary>
        [SerializeField] public Dictionary<int, StaffRoomTableTrash> _trashes = new();
        [SerializeField] public Dictionary<TrashImageID, Sprite> _trashSprites;

        [Space] [SerializeField] public RectTransform _trashCanInsideRectTransform;
        [SerializeField] public StaffRoomTrashCan _tranCan;

        [Space] [SerializeField] public AudioClip _grapAudioClip;
        [SerializeField] public AudioClip _putInAudioClip;

        /// <summary>
        /// Per-piece done flags written by MiniGameLogic and polled by Ready.
        /// </summary>
        public readonly Dictionary<int, bool> IsInTrashCans = new();

        /// <summary>
        /// World position saved in StartDrag before reparenting, so ResetDraggingTrash can put the
        /// piece back.
        /// </summary>
        public Vector3 _draggingTrashOriginalPosition;
        public StaffRoomTableTrash _draggingStaffRoomTableTrash;
        /// <summary>
        /// Tracks pointer hover over the can, set by StaffRoomTrashCan on enter and exit.
        /// </summary>
        public bool _isOnTrashCan;

        public override string Name => "staffRoomのテーブルゴミ";
        public override MiniGameType Type => MiniGameType.StaffRoom;
        public override string GuideText => GetText("ゴミ箱にゴミを捨てる");

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);

            _tranCan.Init(this);

            // Each sprite name must be a TrashImageID member or Enum.Parse throws, and duplicate
            // names make ToDictionary throw.
            _trashSprites = Resources
                .LoadAll<Sprite>($"{Constants.PathToRes_MiniGameImage}/CleanStaffRoomTable/StaffRoomTableTrash")
                .ToDictionary(_ => Enum.Parse<TrashImageID>(_.name));
            // Keys use each ID as it stands before the loop below overwrites it with the sibling
            // index.
            _trashes = _trashCanInsideRectTransform.GetComponentsInChildren<StaffRoomTableTrash>(true)
                .ToDictionary(_ => _.ID);
            foreach (StaffRoomTableTrash staffRoomTableTrash in _trashes.Values)
            {
                staffRoomTableTrash.Init(this, staffRoomTableTrash.transform.GetSiblingIndex());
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

            // Checked once per frame; All returns true for no entries, so an empty dictionary ends
            // the wait at once.
            while (IsInTrashCans.Values.All(_ => _) == false)
            {
                await UniTask.Yield();
            }

            // Not awaited, so Ready returns while closing still runs.
            CloseAsync().Forget();
        }

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();

            _trashes.ForEach(_ => { _.Value.Image.Do(image => image.enabled = false); });
        }

        /// <summary>
        /// Off the can, the held piece goes back through ResetDraggingTrash; on the can, its image
        /// is hidden and its ID marked done. The held reference is not cleared on that branch.
        /// </summary>
        public void MiniGameLogic()
        {
            if (_isOnTrashCan == false)
            {
                ResetDraggingTrash();
                return;
            }

            PlayOneShotSe(_putInAudioClip, 0.6f);
            _draggingStaffRoomTableTrash.Image.enabled = false;
            IsInTrashCans[_draggingStaffRoomTableTrash.ID] = true;
        }

        public void ResetDraggingTrash()
        {
            if (_draggingStaffRoomTableTrash == null)
            {
                return;
            }

            // Only position and drag point are restored; the 1.2 scale and the parent set in
            // StartDrag stay as they are.
            _draggingStaffRoomTableTrash.RectTransform.position = _draggingTrashOriginalPosition;
            _draggingStaffRoomTableTrash.SetActiveDragPoint(false);
            _draggingStaffRoomTableTrash = null;
        }

        public void StartDrag(StaffRoomTableTrash staffRoomTableTrash)
        {
            PlayOneShotSe(_grapAudioClip, 0.15f);
            // A piece already held loses its drag point but keeps its place, since no reset runs
            // here.
            _draggingStaffRoomTableTrash?.SetActiveDragPoint(false);
            _draggingStaffRoomTableTrash = staffRoomTableTrash;

            // Read before SetParent, which keeps world position by default, so the saved value
            // stays valid.
            _draggingTrashOriginalPosition = staffRoomTableTrash.RectTransform.position;
            _draggingStaffRoomTableTrash.RectTransform.localScale = Vector3.one * 1.2f;
            _draggingStaffRoomTableTrash.RectTransform.SetParent(transform);
            _draggingStaffRoomTableTrash.SetActiveDragPoint(true);
        }

        public void SetIsOnTrashCan(bool isOnTrashCan)
        {
            _isOnTrashCan = isOnTrashCan;
        }

        public bool Refresh()
        {
            // First pass shows each piece, centres it locally, gives it a random sprite and moves
            // it under the table. GetComponentInChildren<Transform> returns the piece's own
            // Transform, since Unity searches the object itself first.
            for (var index = 0; index < _trashes.Count; index++)
            {
                var trash = _trashes.ElementAt(index);
                trash.Value.Image.enabled = true;
                trash.Value.RectTransform.localPosition = Vector3.zero;
                trash.Value.Init(_trashSprites.ElementAt((int)this.GenerateRandom(0, _trashSprites.Count)).Key);
                trash.Value.GetComponentInChildren<Transform>().localScale = Vector3.one;
                trash.Value.GetComponentInChildren<Transform>().SetParent(_tableRectTransform);
            }

            List<StaffRoomTableTrash> _tmp = _trashes.Values.ToList();
            // Swaps each slot with a random one; integer Random.Range excludes its upper bound, so
            // rnd is 0..Count-1.
            for (var i = 0; i < _tmp.Count; i++)
            {
                var rnd = UnityEngine.Random.Range(0, _tmp.Count);
                var tmp = _tmp[rnd];
                _tmp[rnd] = _tmp[i];
                _tmp[i] = tmp;
            }

            // Second pass re-rolls sprites and moves every piece under the can's inside container.
            // SetParent appends each as the last child, so sibling order follows the shuffled list
            // while IDs from Init stay unchanged.
            for (var index = 0; index < _tmp.Count; index++)
            {
                var trash = _tmp[index];
                trash.Init(_trashSprites.ElementAt((int)this.GenerateRandom(0, _trashSprites.Count)).Key);
                trash.RectTransform.localScale = Vector3.one;
                trash.RectTransform.SetParent(_trashCanInsideRectTransform);
            }

            // Returns true on every call.
            return true;
        }
    }
}
