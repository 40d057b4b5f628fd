/*
 * Runs a drag-and-drop matching game in which each target slot must receive the capsule kind it
 * expects. Refresh records each capsule's starting anchored position, binds capsules and slots to
 * this game, and marks every slot as holding CapsuleID.None. A capsule's pointer down calls
 * StartDrag, which remembers it as the single dragging capsule. Its pointer up calls
 * MiniGameLogic, which raycasts under the mouse for a matching slot, records the refill, snaps a
 * still-dragging capsule back, and completes the game once every slot holds its expected ID.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.Common;
using Obmelia.PlayScene.Mission;
using Obmelia.PlayScene.Navigation;
using Obmelia.PlayScene.Navigation.ViewPoint;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.RefillCoffeeCapsule
{
    public class RefillCoffeeCapsule : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField]
        public GraphicRaycaster _graphicRaycaster = default;
        [Space]
        [SerializeField]
        public Dictionary<CapsuleID, CoffeeCapsule> _coffeeCapsules = default;
        [SerializeField]
        public Dictionary<int, TargetCoffeeCapsule> _targetCoffeeCapsules = default;
        [SerializeField]
        public Dictionary<int, TargetCoffeeCapsule> _correctCoffeeCapsules = default;

        [Space]
        [SerializeField]
        public Dictionary<CapsuleID, Sprite> _coffeeCapsuleSprites = default;

        [Space]
        [SerializeField]
        public AudioClip _grapAudioClip = default;
        [SerializeField]
        public AudioClip _refillAudioClip = default;

        /// <summary>
        /// Keyed by the same IDs the capsules receive in Refresh, so every capsule bound there has
        /// an entry for ResetDraggingCapsule to read.
        /// </summary>
        public readonly Dictionary<CapsuleID, Vector2> OriginalDraggingCapsulePositions = new();
        /// <summary>
        /// Pointer position minus the capsule's world position at grab time. For example, the mouse
        /// at (500,300) on a capsule at (480,310) gives (20,-10).
        /// </summary>
        public Vector2 _dragOffset = default;
        /// <summary>
        /// At most one capsule is dragged at a time; null means no drag is in progress.
        /// </summary>
        public CoffeeCapsule _draggingCoffeeCapsule = default;

        //리필 완료된 타겟 관리
        public readonly Dictionary<int, CapsuleID> RefilledCapsules = new();

        public override string Name => "RefillCoffeeCapsule";
        public override MiniGameType Type
        {
            get => MiniGameType.RefillCapsule;
        }
        public override string GuideText
        {
            get => "커피 캡슐을 기계에 넣어주세요.";
        }

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
        }

        /// <summary>
        /// Returns null with a warning when the ID has no sprite, so callers get an empty image
        /// instead of an exception.
        /// </summary>
        public Sprite GetCapsuleSprite(CapsuleID capsuleId)
        {
            Sprite sprite = null;

            if (_coffeeCapsuleSprites.ContainsKey(capsuleId))
            {
                sprite = _coffeeCapsuleSprites[capsuleId];
            }
            else
            {
                Debug.LogWarning("_coffeeCatCapsuleSprites does not contains koffeeCatCapsuleID.");
            }

            return sprite;
        }

        public override void ResetForPlay() => gameObject.SetActive(true);

        /// <summary>
        /// Refresh rebuilds the board while clouds still cover it. Input is enabled only after the
        /// fade, and the clouds are hidden once their explode animation finishes.
        /// </summary>
        public override async UniTask Ready()
        {
            Refresh();
            await _miniGameNavView.FadeOutClouds(onlyThis: true);

            Interactable = true;
            _miniGameNavView.SetActiveForeground(true);
            await _miniGameNavView.ExplodeClouds();
            _miniGameNavView.SetActiveClouds(false);
        }

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();
        }

        /// <summary>
        /// FindRefilledCapsule runs first because a successful drop clears _draggingCoffeeCapsule.
        /// ResetDraggingCapsule then restores the recorded position only after a failed drop.
        /// </summary>
        public void MiniGameLogic()
        {
            FindRefilledCapsule();
            ResetDraggingCapsule();

            if (CheckSuccess())
                Complete().Forget();
        }

        public void ResetDraggingCapsule()
        {
            if (_draggingCoffeeCapsule == null)
                return;

            _draggingCoffeeCapsule.RectTransform.anchoredPosition = OriginalDraggingCapsulePositions[_draggingCoffeeCapsule.CapsuleID];
            _draggingCoffeeCapsule = null;
        }

        public void StartDrag(CoffeeCapsule coffeeCapsule)
        {
            // Any capsule still marked as dragging is put back first, so two capsules are never
            // displaced at once.
            ResetDraggingCapsule();
            _draggingCoffeeCapsule = coffeeCapsule;

            // Moving the capsule to the end of its parent's children draws it above its siblings.
            _draggingCoffeeCapsule.RectTransform.SetAsLastSibling();
            // Vector3 minus Vector3, implicitly narrowed to Vector2, which drops z.
            _dragOffset = Input.mousePosition - _draggingCoffeeCapsule.RectTransform.position;

            AudioManager.Instance.PlaySE(_grapAudioClip);
        }

        public bool Refresh()
        {
            // Positions are captured before Init and MiniGameLogic run, so each capsule's anchored
            // position at this moment becomes its reset position.
            foreach (var keyValuePair in _coffeeCapsules)
            {
                //CoffeeCapsule._rectTransform 원래위치 딕셔너리 ({key: CapsuleID, value: Capsule.rectTransform.anchoredPosition})
                OriginalDraggingCapsulePositions[keyValuePair.Key] = keyValuePair.Value.RectTransform.anchoredPosition;
                keyValuePair.Value.Init(this, keyValuePair.Key);
            }

            //여기서 targetID는 타겟.Image sprite 이름 넘버링(0,1,2,3,,)과 일치해야한다
            foreach (var keyValuePair in _targetCoffeeCapsules)
            {
                // This overload binds the owner and slot ID. The expected CapsuleID that
                // CheckSuccess compares against comes from the other TargetCoffeeCapsule.Init
                // overload.
                keyValuePair.Value.Init(this, keyValuePair.Key);
                RefilledCapsules[keyValuePair.Key] = CapsuleID.None;
            }

            // Returns any capsule left mid-drag to its recorded position and re-evaluates success
            // against the cleared slots.
            MiniGameLogic();

            _draggingCoffeeCapsule = null;

            return true;
        }

        private void FindRefilledCapsule()
        {
            if (_draggingCoffeeCapsule == null)
                return;

            // The raycaster is enabled only around RaycastAll so the hit list includes its
            // graphics, then disabled again.
            _graphicRaycaster.enabled = true;

            PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
            pointerEventData.position = Input.mousePosition;
            List<RaycastResult> raycastResults = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointerEventData, raycastResults);

            // Keeps only hits whose GameObject carries a TargetCoffeeCapsule, in the order
            // RaycastAll returned them.
            List<TargetCoffeeCapsule> targetCoffeeCapsules = 
                raycastResults.Where(raycastResult => 
                    raycastResult.gameObject.TryGetComponent(out TargetCoffeeCapsule _))
                .Select(rayCastResult => 
                    rayCastResult.gameObject.GetComponent<TargetCoffeeCapsule>()).ToList();

            _graphicRaycaster.enabled = false;

            if (targetCoffeeCapsules.Count < 1)
                return;

            // Picks the first hit slot that expects the dragged ID and does not already hold it.
            // If two overlapping slots expect the same ID, a filled one is skipped in favor of the
            // next.
            TargetCoffeeCapsule targetCoffeeCapsule = targetCoffeeCapsules.FirstOrDefault(SelectTargetCoffeeCapsule);
            if (targetCoffeeCapsule == null)
                return;

            if (_draggingCoffeeCapsule.CapsuleID != targetCoffeeCapsule.CapsuleID)
                return;

            CapsuleID capsuleId = RefilledCapsules[targetCoffeeCapsule.ID];

            if (capsuleId != _draggingCoffeeCapsule.CapsuleID)
            {
                AudioManager.Instance.PlaySE(_refillAudioClip, gameObject, removeAudioObject: true);
                MiniGameReactionManager.Instance.Perform(this);

                RefilledCapsules[targetCoffeeCapsule.ID] = _draggingCoffeeCapsule.CapsuleID;

                // Clearing the drag reference keeps ResetDraggingCapsule from restoring this
                // capsule's recorded position.
                _draggingCoffeeCapsule = null;
            }
        }

        private bool SelectTargetCoffeeCapsule(TargetCoffeeCapsule targetCoffeeCapsule) 
        {
            // Indexing RefilledCapsules assumes Refresh registered the slot's ID; otherwise it
            // throws KeyNotFoundException.
            return _draggingCoffeeCapsule.CapsuleID == targetCoffeeCapsule.CapsuleID && RefilledCapsules[targetCoffeeCapsule.ID] != _draggingCoffeeCapsule.CapsuleID;
        }

        private bool CheckSuccess()
        {
            // Succeeds only if every slot holds exactly its expected ID. Slots {0: A, 1: B}
            // succeed with RefilledCapsules {0: A, 1: B} and fail with {0: A, 1: None}. With no
            // slots, the loop is empty and the check returns true.
            foreach (var keyValuePair in _targetCoffeeCapsules)
            {
                if (!RefilledCapsules.ContainsKey(keyValuePair.Key))
                    return false;

                if (RefilledCapsules[keyValuePair.Key] != keyValuePair.Value.CapsuleID)
                    return false;
            }

            return true;
        }
    }
}
