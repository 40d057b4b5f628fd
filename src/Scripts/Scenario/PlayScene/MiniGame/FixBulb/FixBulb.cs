/*
 * Runs the bulb-replacing mini game, where ReplaceableBulb pieces are picked up and placed onto
 * four TargetBulb slots keyed 0 to 3. FixBulb holds the shared drag state in _draggingBulb, a
 * start position for each bulb, and SetBulbs, which maps a slot index to the BulbID placed in it.
 * Ready computes the start positions in MiniGameLogic before the UI and the base process run
 * concurrently. Refresh undoes the most recent placement by returning the bulb to its start and
 * clearing the slot, and returns false when nothing is placed.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Obmelia.MasterData;
using UnityEngine.UI;
using Obmelia.Sound;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.FixBulb
{
    public partial class FixBulb : MiniGameBase, IRefreshable
    {
        // 外部参照
        [Space]
        [SerializeField] public GraphicRaycaster _graphicRaycaster = default;

        // 内部参照
        [Space]
        [SerializeField] public Dictionary<BulbID, ReplaceableBulb> _bulbs = default;
        /// <summary>
        /// Maps a slot index to its target; Init expects keys 0 to 3, and a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        [SerializeField] public Dictionary<int, TargetBulb> _targetBulbs = default;
        [Space]
        [SerializeField] public Dictionary<BulbID, Sprite> _normalBulbSprites = default;
        [SerializeField] public Dictionary<BulbID, Sprite> _normalHighlightBulbSprites = default;
        [SerializeField] public Dictionary<BulbID, Sprite> _turnOffBulbSprites = default;
        [SerializeField] public Dictionary<BulbID, Sprite> _turnOffHighlightBulbSprites = default;
        [Space]
        [SerializeField] public AudioClip _grapAudioClip = default;
        [SerializeField] public AudioClip _assembleAudioClip = default;

        // internal
        public readonly Dictionary<BulbID, Vector2> OriginalDraggingBulbPositions = new Dictionary<BulbID, Vector2>();
        public Vector2 _dragOffset = Vector2.zero;

        public ReplaceableBulb _draggingBulb = default;
        /// <summary>
        /// Filled by TargetBulb when a bulb is placed and emptied by RemoveTurnOffBulb, so Count is
        /// the number of filled slots.
        /// </summary>
        public readonly Dictionary<int, BulbID> SetBulbs = new Dictionary<int, BulbID>();
        /// <summary>
        /// True from StartDrag until ResetDraggingBulb clears the reference.
        /// </summary>
        public bool IsDragging => _draggingBulb != null;

        public override string Name => "電球交換";
        public override MiniGameType Type => MiniGameType.FixBulb;
        public override string GuideText => "探索して                       みよう!";

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
            
            // Each target learns its own index, which it later uses as its key in SetBulbs.
            _targetBulbs[0].Init(this, 0);
            _targetBulbs[1].Init(this, 1);
            _targetBulbs[2].Init(this, 2);
            _targetBulbs[3].Init(this, 3);
            
            SetActive(false);
        }
        /// <summary>
        /// Four sprite sets per BulbID: normal and turned-off, each with a highlight variant.
        /// </summary>
        public Sprite GetNormalBulbSprite(BulbID bulbID) => _normalBulbSprites.GetValue(bulbID);
        public Sprite GetNormalHighlightBulbSprite(BulbID bulbID) => _normalHighlightBulbSprites.GetValue(bulbID);
        public Sprite GetTurnOffBulbSprite(BulbID bulbID) => _turnOffBulbSprites.GetValue(bulbID);
        public Sprite GetTurnOffHighlightBulbSprite(BulbID bulbID) => _turnOffHighlightBulbSprites.GetValue(bulbID);

        public override async UniTask Ready()
        {
            SetActive(true);
            
            MiniGameLogic();
            
            var gimmickUIController = SingletonBase.FindUIController<GimmickUIController>();
            UniTask showUITask = gimmickUIController.ShowAsync(this);
            UniTask doMiniGameTask = base.MiniGameProcess();
            await UniTask.WhenAll(showUITask, doMiniGameTask);

            EndMiniGameProcess();
        }

        public override void EndMiniGameProcess()
        {
            SetActive(false);
        }

        public void MiniGameLogic()
        {
            var bulbLineController = BulbLineController.Instance;
            
            // スタート位置取得
            Rect rect = bulbLineController._rootRectTransform.rect;
            // rect.x and rect.y are the rect's minimum corner relative to its pivot; with a
            // centered pivot and a 1280x720 rect they are -640 and -360, so BigBulb1 starts at
            // (-330, 20). Big bulbs form the left column and small bulbs the right, at offsets 310
            // and 915 across and 90 and 380 up.
            OriginalDraggingBulbPositions[BulbID.BigBulb1] = new Vector2(rect.x + 310, rect.y + 380);
            OriginalDraggingBulbPositions[BulbID.BigBulb2] = new Vector2(rect.x + 310, rect.y + 90);
            OriginalDraggingBulbPositions[BulbID.SmallBulb3] = new Vector2(rect.x + 915, rect.y + 90);
            OriginalDraggingBulbPositions[BulbID.SmallBulb4] = new Vector2(rect.x + 915, rect.y + 380);

            // ドラッグ中のバルブ
            _draggingBulb = null;
        }
        
        /// <summary>
        /// Does nothing when no bulb is held.
        /// </summary>
        public void ResetDraggingBulb()
        {
            var draggingBulb = _draggingBulb;
            if (draggingBulb != null)
            {
                // The drag point is hidden before the reference is cleared, so the bulb's marker
                // does not stay visible after the drag ends.
                draggingBulb.SetActiveDragPoint(false);
                _draggingBulb = null;
            }
        }

        public void StartDrag(ReplaceableBulb bulb)
        {
            // ドラックのスタート
            _draggingBulb = bulb;
        }

        public void RemoveTurnOffBulb(TargetBulb targetBulb)
        {
            int id = targetBulb.ID;
            // Removing the key shrinks Count, so repeated refreshes walk back one slot at a time.
            SetBulbs.Remove(id);
            var spriteObject = targetBulb._image.gameObject;
            // Hides the whole image object rather than only disabling the Image component.
            spriteObject.SetActive(false);
        }

        public bool Refresh()
        {
            // 全消灯だったら何もしない
            if(SetBulbs.Count == 0)
                return false;
            // Uses Count - 1 both as the SetBulbs key and as the slot index, so it needs the slots
            // filled from 0 upward. For example, slots 0 and 1 filled give Count 2, and slot 1 is
            // undone first.
            int count = SetBulbs.Count - 1;
            var turnOffBulb = SetBulbs[count];
            var targetBulb = _targetBulbs[count];
            var bulb = _bulbs[turnOffBulb];
            // Returns the bulb to its stored start and shows it again so it can be picked up.
            bulb.transform.position = OriginalDraggingBulbPositions[turnOffBulb];
            bulb.gameObject.SetActive(true);
            RemoveTurnOffBulb(targetBulb);
            return true;
        }
    }
}
