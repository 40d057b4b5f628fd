/*
 * Abstract base for the bed-cleaning games. A press on a BedTrash calls StartTrash, which clears
 * the Compactable flag, stores the trash as the one being dragged and plays the grab sound.
 * ResetDraggingTrash ends the drag. Compactable and the subclasses' CanSet read numbered slots of
 * the shared _actOnce object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanBed
{
    public abstract class CleanBed : MiniGameBase
    {
        [Space(20)]
        [SerializeField] public Dictionary<TrashID, ActOnce> _actOncesByTrashID;

        [Space(20)]
        [SerializeField] public Dictionary<TrashID, BedTrash> _bedTrashesByTrashID;
        [SerializeField] public Dictionary<TrashID, List<Image>> _trashImagesByTrashID;
        [SerializeField] public Canvas _trashCanvas;

        [Space(20)]
        [SerializeField] public AudioClip _grapAudioClip;

        public BedTrash _draggingTrash;
        /// <summary>
        /// Indexed by slot number; the code here uses slot 2, and CleanAsamiBed uses slot 1.
        /// </summary>
        public ActOnce _actOnce;
        public bool _preReversed;
        public bool _preCompactable;

        /// <summary>
        /// With no setter or initializer this stays false unless a subclass overrides it, as
        /// CleanAsamiBed does.
        /// </summary>
        public virtual bool CanSet { get; }
        public bool Compactable { get => _actOnce[2]; private set { _actOnce[2] = value; } }
        public void StartTrash(BedTrash bedTrash)
        {
            // The flag is cleared before the new drag is recorded.
            Compactable = false;
            _draggingTrash = bedTrash;
            
            // 사운드 재생
            SoundManager.PlaySfx(_grapAudioClip);
        }

        public void ResetDraggingTrash()
        {
            _draggingTrash = null;
        }
    }
}
