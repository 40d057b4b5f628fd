/*
 * Handles the drop half of the bed chore. Pointer-up on a trash or a blanket reports to CleanBed,
 * which handles only the trash being dragged, and blankets only while Playing. Trash released off
 * the bed is removed and raises OnTrashRemoved. The dirty blanket must go into the bucket before
 * the new one can be laid on the bed, and each success records its step in ActOnce. Handled drops
 * end in CheckBedClear, and ResetForPlay restores the flags, trash and blankets and returns to
 * Ready.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanBed
{
    // Throw the trash off the bed, drop the dirty blanket into the bucket and lay the new blanket on the bed
    public partial class CleanBed
    {
        /// <summary>
        /// `new` hides a MiniGameProcess of the base class; only Playing lets trash drags start and
        /// blankets land.
        /// </summary>
        public new enum MiniGameProcess { Ready, Playing, End }

        [SerializeField] public Material _glowMaterial;
        public MiniGameProcess _miniGameProcess;
        public BedTrash _draggingTrash;
        public ActOnce _actOnce = new();
        public bool _isDirtyBlanketRemoved;
        public bool _isNewBlanketOn;

        public void StartTrash(BedTrash bedTrash)
        {
            // Removed or hidden trash cannot be picked up, and no drag starts outside Playing.
            if (_miniGameProcess != MiniGameProcess.Playing || !bedTrash.IsTrash) return;
            _draggingTrash = bedTrash;
        }

        // A trash released away from the bed is thrown out
        public void DropTrash(BedTrash bedTrash, GameObject over)
        {
            // Only the trash that StartTrash accepted is handled; releasing any other trash is
            // ignored.
            if (_draggingTrash != bedTrash) return;
            _draggingTrash = null;
            // A release over the bed or any of its children keeps the trash. A null pointerEnter,
            // meaning the pointer is over no UI, counts as off the bed.
            if (over != null && over.transform.IsChildOf(_bed.transform)) return;
            bedTrash.Remove();
            CheckBedClear();
        }

        public void DropBlanket(GameObject over)
        {
            // Outside Playing, or when released over nothing, the drag is undone and CheckBedClear
            // is never reached.
            if (_miniGameProcess != MiniGameProcess.Playing || over == null) { ResetDrag(); return; }
            if (_draggingDirtyBlanket != null && over == _bucketImage.gameObject)
            {
                PutIntoBucketAnimation();
                _isDirtyBlanketRemoved = true;
                _actOnce[0] = true;
            }
            else if (_draggingNewBlanket != null && _isDirtyBlanketRemoved && over == _bedBlanket)
            {
                PutBedBlanketAnimation();
                _isNewBlanketOn = true;
                _actOnce[1] = true;
            }
            else
            {
                if (_draggingDirtyBlanket != null) MoveOriginalPositionDirtyBlanket();
                if (_draggingNewBlanket != null) MoveOriginalPositionNewBlanket();
                // The bed blanket stays hidden after a failed drop until the new blanket has
                // actually been laid.
                _bedBlanket.SetActive(_isNewBlanketOn);
            }
            CheckBedClear();
        }

        public void CheckBedClear()
        {
            Refresh();
            // Clearing needs both IsClear and the new blanket on the bed, so trash thrown last can
            // also finish the game.
            if (IsClear() && _isNewBlanketOn) ClearMiniGame();
        }

        public override void ResetForPlay()
        {
            _isDirtyBlanketRemoved = false;
            _isNewBlanketOn = false;
            _actOnce.Reset();
            _draggingTrash = null;
            ResetDrag();
            foreach (var trash in _bedTrashes) trash.Restore();
            // Both blankets reappear, and the trash loop above uses Restore so that _isRemoved is
            // cleared too, which IsTrash checks.
            _dirtyBlanket.gameObject.SetActive(true);
            _newBlanket.gameObject.SetActive(true);
            // Ready blocks drags until the game is set to Playing.
            _miniGameProcess = MiniGameProcess.Ready;
        }
    }

    public partial class BedTrash : IPointerUpHandler
    {
        /// <summary>
        /// Static, so a single handler hears removals from every BedTrash.
        /// </summary>
        public static event Action<BedTrash> OnTrashRemoved;
        public bool _isRemoved;

        /// <summary>
        /// An inactive trash object is not counted as trash even if it was never removed.
        /// </summary>
        public bool IsTrash => !_isRemoved && gameObject.activeSelf;

        public void SetImageColor(Color color) => _image.color = color;

        public void SetImageMaterial(Material material) => _image.material = material;

        public void Remove()
        {
            _isRemoved = true;
            gameObject.SetActive(false);
            OnTrashRemoved?.Invoke(this);
        }

        public void Restore()
        {
            _isRemoved = false;
            gameObject.SetActive(true);
        }

        public void OnPointerUp(PointerEventData eventData) => _cleanBed.DropTrash(this, eventData.pointerEnter);
    }

    public partial class DirtyBlanket : IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData) => _cleanBed.DropBlanket(eventData.pointerEnter);
    }

    public partial class NewBlanket : IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData) => _cleanBed.DropBlanket(eventData.pointerEnter);
    }

    // Steps of the chore done once (0: dirty blanket removed, 1: new blanket laid)
    public class ActOnce
    {
        public readonly HashSet<int> _done = new();

        public bool this[int step]
        {
            get => _done.Contains(step);
            // Setting false removes the step; setting true twice still leaves a single entry.
            set { if (value) _done.Add(step); else _done.Remove(step); }
        }

        public void Reset() => _done.Clear();
    }
}
