/*
 * Runs the suitcase-packing minigame. Pressing a suitcase calls StartDrag, which clears the attach
 * IDs on slots left in AttachableSlots, records the suitcase and its anchored position by ID, and
 * plays the grab sound. While the suitcase overlaps slots, its trigger events add them to
 * AttachableSlots or remove them, recoloring each slot. EndMiniGameProcess passes the recorded IDs
 * to the background refresh. Refresh moves each recorded suitcase back and disables its physics.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanCarrier
{
    public partial class CleanCarrier : MiniGameBase, IRefreshable
    {
        [SerializeField] public GraphicRaycaster _graphicRaycaster;

        [Space(20)]
        [SerializeField] public Dictionary<SuitcaseID, Suitcase> _suitCases;
        [SerializeField] public List<SuitcaseSlot> _suitcaseSlots;

        [Space(20)]
        [SerializeField] public Color _normalColor;
        [SerializeField] public Color _attachableColor;

        [Space(20)]
        [SerializeField] public AudioClip _grapAudioClip;
        [SerializeField] public AudioClip _putAudioClip;

        /// <summary>
        /// One entry per suitcase ID that has been pressed at least once.
        /// </summary>
        public readonly Dictionary<SuitcaseID, Vector2> OriginalDraggingSuitcasePositions = new();

        public Vector2 _dragOffset;
        public Suitcase _draggingSuitcase;

        /// <summary>
        /// Slots currently touched by the dragged suitcase, each listed once.
        /// </summary>
        public readonly List<SuitcaseSlot> AttachableSlots = new();
        public override string Name => "트렁크 정리하기";
        public override MiniGameType Type => MiniGameType.CleanTable_CarrierCase;
        public override string GuideText => "트렁크를 정리해보세요!";

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
        }
        public override async UniTask Ready()
        {
            await base.Ready();

            MiniGameLogic(); // 미니게임로직을 여는 부분
        }
        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();

            // Passes the live Keys view, which reflects any entries added to the dictionary later.
            GameRefreshManager.Instance.Refresh_RefreshBackground<CleanCarrier>(this, OriginalDraggingSuitcasePositions.Keys);
        }
        public void MiniGameLogic()
        {

        }


        public void ResetDraggingSuitcase()
        {
            _draggingSuitcase = null;
        }

        public void StartDrag(Suitcase suitcase)
        {
            // Slots still listed from the previous drag have their attached suitcase reset to
            // NONE; the list itself is not cleared here.
            foreach (var attachSlot in AttachableSlots)
            {
                attachSlot.SetAttatchSuitcase(SuitcaseID.NONE);
            }

            _draggingSuitcase = suitcase;
            // Overwritten on every press, so the stored value is the position at the suitcase's
            // latest press.
            OriginalDraggingSuitcasePositions[_draggingSuitcase.ID] = _draggingSuitcase.RectTransform.anchoredPosition;
            // 사운드 재생
            SoundManager.PlaySfx(_grapAudioClip);
        }

        public void AddAttachableSlot(SuitcaseSlot slot)
        {
            if(!AttachableSlots.Contains(slot))
            {
                AttachableSlots.Add(slot);
                // The color changes only when the slot is newly added, so repeated trigger entries
                // cause no extra work.
                slot.SetSlotColor(_attachableColor);
            }
        } 

        public void RemoveAttachableSlot(SuitcaseSlot slot)
        {
            if (AttachableSlots.Contains(slot))
            {
                slot.SetSlotColor(_normalColor);
                AttachableSlots.Remove(slot);
            }
        }

        /// <summary>
        /// Tints every slot in _suitcaseSlots, including slots not in AttachableSlots.
        /// </summary>
        public void UpdateSlotColor()
        {
            foreach(var slot in _suitcaseSlots)
            {
                slot.SetSlotColor(_attachableColor);
            }
        }

        public bool Refresh()
        {
            var originalDraggingKeys = OriginalDraggingSuitcasePositions.Keys;

            foreach (var key in originalDraggingKeys)
            {
                var suitCase = _suitCases[key];
                suitCase.RectTransform.anchoredPosition = OriginalDraggingSuitcasePositions[key];
                // Simulation is turned off so physics does not push the suitcase away from its
                // restored position.
                suitCase.SetActiveRigidBody(false);
            }

            // Always reports success.
            return true;
        }
    }
}
