/*
 * Runs a mini game in which each piece of trash is dragged into a trash can. Ready marks every
 * trash as not yet in the can, Refresh links each trash back to this object and makes it
 * clickable, and the trash can opens its lid through SetIsOnTrashCan while a drag hovers over it.
 * MiniGameLogic clears the game once every entry in IsInTrashCans is true.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanTable
{
    public partial class CleanTable : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField]
        public RectTransform _tableRectTransform;

        [SerializeField]
        public Dictionary<int, CleanTableTrash> _trashes;

        [SerializeField]
        public Dictionary<TrashImageID, Sprite> _trashSprites;

        [Space]
        [SerializeField]
        public RectTransform _trashCanInsideRectTransform;

        [SerializeField]
        public TrashCan _tranCan;

        [Space]
        [SerializeField]
        public AudioClip _grapAudioClip;

        [SerializeField]
        public AudioClip _putInAudioClip;
        
        public Vector3 _draggingTrashOriginalPosition;
        public CleanTableTrash _draggingTrash;
        /// <summary>
        /// Keyed by trash ID; Ready must fill it before MiniGameLogic reads it, or the lookup
        /// throws KeyNotFoundException.
        /// </summary>
        public readonly Dictionary<int, bool> IsInTrashCans = new Dictionary<int, bool>();
        public bool _isOnTrashCan;
        
        public override string Name => "테이블";
        public override MiniGameType Type => MiniGameType.Table;
        public override string GuideText => "테이블 위 쓰레기를 치워주세요!";
       
        public override bool CanSet => StageProgressManager.Instance.StageInfo.HasTutorial == false;
        
        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
        }
        
        public Sprite GetTrashSprite(TrashImageID trashImageID)
        {
            if (_trashSprites.TryGetValue(trashImageID, out var sprite) == false)
            {
                return null;
            }

            return sprite;
        }
        
        public override async UniTask Ready()
        {
            await base.Ready();
            
            foreach (var trash in _trashes.Values)
            {
                // Filled by each trash's ID, yet MiniGameLogic looks up the dictionary key, so the
                // keys in _trashes must equal their trash IDs.
                IsInTrashCans[trash.ID] = false;
            }
        }
        
        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();
        }
        
        public void MiniGameLogic()
        {
            foreach (var keyValuePair in _trashes)
            {
                if (IsInTrashCans[keyValuePair.Key] == false)
                {
                    // Stops at the first trash still outside the can; the game clears only when
                    // none remain, and it clears at once if _trashes is empty.
                    return;
                }
            }

            _miniGameComponent.ClearMiniGame();
        }
        
        public void ResetDraggingTrash()
        {
            _draggingTrash = null;
        }

        public void StartDrag(CleanTableTrash trash)
        {
            _draggingTrash = trash;
        }

        public void SetIsOnTrashCan(bool isOnTrashCan)
        {
            // Stores the hover state and opens or closes the can's lid to match.
            _isOnTrashCan = isOnTrashCan;
            
            _tranCan.SetOpen(isOnTrashCan);
        }

        public bool Refresh()
        {
            foreach (var trash in _trashes.Values)
            {
                trash.Init(this, trash.ID);
                // Turns raycasting back on so each trash image can receive OnPointerDown again.
                trash.Image.raycastTarget = true;
            }

            return true;
        }
    }    
}
