/*
 * Ends a towel stroke and resets the basin game. Releasing the towel calls EndMop, which wipes
 * every stain under the towel while play is allowed. It then hides the bubble, empties the stain
 * set and lets go of the towel. ResetForPlay stores the towel's start position and re-inits and
 * shows every stain.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.CleanBasin
{
    // Each towel stroke that ends over stains wipes them a little; when no stain is left the mirror shines
    public partial class CleanBasin
    {
        [SerializeField] public int _mopPower = 25;

        public void EndMop()
        {
            // A release with no towel being dragged does nothing, not even the cleanup below.
            if (_draggingTowel == null) return;
            if (Interactable)
            {
                // The loop runs over a copy, so the stain set can change during cleaning without
                // breaking the iteration.
                foreach (var stain in MoppingStains.ToList()) stain.Clean(_mopPower);
                // The mirror is only judged after every stroke; a stain counts as gone at zero HP
                // or below.
                if (_mirrorStains.Values.All(stain => stain._HP <= 0))
                {
                    _cleanMirrorImage.color = Color.white;
                    ClearMiniGame();
                }
            }
            _towel.SetActiveBubble(false);
            MoppingStains.Clear();
            ResetDraggingTowel();
        }

        public override void ResetForPlay()
        {
            // Read again at every reset, so the towel's home is wherever it sits when play
            // restarts.
            _originalTowelPosition = _towel.RectTransform.anchoredPosition;
            foreach (var stain in _mirrorStains.Values)
            {
                stain.Init(this);
                stain.gameObject.SetActive(true);
            }
            Refresh();
        }
    }

    public partial class Towel : IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData) => _cleanTable.EndMop();
    }
}
