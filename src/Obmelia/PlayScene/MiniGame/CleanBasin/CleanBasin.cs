/*
 * Runs the basin-mopping minigame. Ready turns on the towel's drag point. Pressing the towel calls
 * StartDrag, which records it as the dragging towel, resets the travel counters and the mop target
 * list, plays the mop sound and starts the bubbles. While a towel is dragged, each MirrorStain
 * adds itself to MoppingStains or removes itself as the pointer enters or leaves it. CheckClear
 * ends the game once no stain has HP above zero. Refresh then puts the towel back and restores
 * every stain's HP, raycast and opacity.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanBasin
{
    public partial class CleanBasin : MiniGameBase, IRefreshable
    {

        [Space(20)]
        [SerializeField] public Dictionary<int, MirrorStain> _mirrorStains;
        /// <summary>
        /// Read by GetStainSprite; an ID with no entry makes the Dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        [SerializeField] public Dictionary<StainImageID, Sprite> _stainSprites;

        [Space(20)]
        [SerializeField] public Towel _towel;
        [SerializeField] public float _towelMoveDistanceThreshold;

        [Space(20)]
        [SerializeField] public Image _cleanMirrorImage;

        [Space(20)]
        [SerializeField] public AudioClip _mopAudioClip;

        /// <summary>
        /// Refresh writes this into the towel's anchoredPosition, so only its x and y matter.
        /// </summary>
        public Vector3 _originalTowelPosition;
        /// <summary>
        /// Non-null means a drag is in progress; MirrorStain and Towel pointer handlers branch on
        /// it, and only ResetDraggingTowel sets it back to null.
        /// </summary>
        public Towel _draggingTowel;

        /// <summary>
        /// Both are reset at every StartDrag; the previous position is a world position taken from
        /// RectTransform.position, not an anchored one.
        /// </summary>
        public Vector3 _prevTowelPosition;
        public float _towelMoveDistance;

        /// <summary>
        /// Holds the stains the pointer is over during the current drag, each at most once; it is
        /// emptied at the start of every drag.
        /// </summary>
        public readonly List<MirrorStain> MoppingStains = new();

        public override string Name => "세면대 청소하기";
        public override MiniGameType Type => MiniGameType.CleanTable_CarrierCase;
        public override string GuideText => "세면대를 청소해보세요!";
        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
        }
        public Sprite GetStainSprite(StainImageID stainImageID)
        {
            // Throws if the sprite for this ID was not registered in _stainSprites.
            return _stainSprites[stainImageID];
        }
        public override async UniTask Ready()
        {
            await base.Ready();

            MiniGameLogic(); // 미니게임로직을 여는 부분
        }

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();
            // Drag point and bubbles are switched off so the towel shows no interaction cues once
            // the game has ended.
            _towel.SetActiveDragPoint(false);
            _towel.SetActiveBubble(false);

            // Hands this instance to GameRefreshManager's background refresh after the base end
            // processing has run.
            GameRefreshManager.Instance.Refresh_RefreshBackground<CleanBasin>(this);
        }
        public void MiniGameLogic()
        {
            _towel.SetActiveDragPoint(true);
            _towel.SetActiveBubble(false);
        }

        public void ResetDraggingTowel()
        {
            _draggingTowel = null;
        }

        public void StartDrag(Towel towel)
        {
            _draggingTowel = towel;

            // The travel start point is read from the serialized _towel, not from the towel
            // argument.
            _prevTowelPosition = _towel.RectTransform.position;
            _towelMoveDistance = 0;
            // Drops targets left over from the previous drag so a new drag starts with no stains
            // under it.
            MoppingStains.Clear();

            // 사운드 재생
            SoundManager.PlaySfx(_mopAudioClip);
            _towel.SetActiveBubble(true);
        }

        public void AddMopTarget(MirrorStain mirrorStain)
        {
            // The Contains check stops repeated enter events for the same stain from adding a
            // second entry.
            if (!MoppingStains.Contains(mirrorStain))
            {
                MoppingStains.Add(mirrorStain);
            }
        }

        public void RemoveMopTarget(MirrorStain mirrorStain)
        {
            // Removing a stain that was never added does nothing.
            if(MoppingStains.Contains(mirrorStain))
            {
                MoppingStains.Remove(mirrorStain);
            }
        }

        public void CheckClear()
        {
            // Any stops at the first stain with HP left. An empty map makes Any false, so the game
            // ends at once.
            if(_mirrorStains.Values.Any(x => x._HP > 0))
            {
                return;
            }

            EndMiniGameProcess();
        }

        public bool Refresh()
        {
            _towel.RectTransform.anchoredPosition = _originalTowelPosition;

            // Keys are copied to a list first so the loop indexes a fixed snapshot.
            var keyList = _mirrorStains.Keys.ToList();
            for (int i = keyList.Count - 1; i >= 0; i--)
            {
                var stain = _mirrorStains[keyList[i]];
                // Raycasts are turned back on so the stain again receives the pointer enter and
                // exit events that drive mopping.
                stain._stainImage.raycastTarget = true;
                stain._HP = stain.MaxHP;
                // Full alpha matches the ratio of 1 that Clean gives at HP equal to MaxHP.
                stain._stainImage.color = new(1, 1, 1, 1);
            }

            // Alpha 0 hides the clean-mirror overlay again.
            _cleanMirrorImage.color = new(1, 1, 1, 0);
            // Always reports success.
            return true;
        }
    }
}
