/*
 * Ends a towel stroke and readies the sunbed chore for a new play. EndMop runs the game logic
 * once, then cleans every dust the towel was over with _mopPower before emptying that set and
 * releasing the towel. ResetForPlay gives each dust _dustHP and shows it again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.CleanSunBed
{
    // Each towel stroke that ends over dust wipes it; all dust gone clears the game
    public partial class CleanSunbed
    {
        [SerializeField] public int _mopPower = 1;
        [SerializeField] public int _dustHP = 2;

        public void EndMop()
        {
            if (_draggingSunbedTowel == null) return;
            if (Interactable)
            {
                MiniGameLogic();
                // Loops over a copy of the set, so Clean can change MoppingDusts without breaking
                // the loop.
                foreach (var dust in MoppingDusts.ToList()) dust.Clean(_mopPower);
            }
            // Emptied even when not interactable, so a stroke made while locked wipes nothing
            // later.
            MoppingDusts.Clear();
            ResetDraggingTowel();
        }

        public override void ResetForPlay()
        {
            _prevTowelPosition = _sunbedTowel.transform.position;
            MoppingDusts.Clear();
            Refresh();
            foreach (var dust in _sunbedDusts.Values)
            {
                dust.Init(_dustHP);
                dust.MaxHP = _dustHP;
                dust.gameObject.SetActive(true);
            }
        }
    }

    public partial class SunbedTowel : IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData) => _cleanTable.EndMop();
    }
}
