/*
 * Toggles the empty ema's GameObject on and off for ShrineEma.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Shrine.MainSector
{
    public class ShrineEmptyEma : MonoBehaviour, IShowable
    {
        public void Show()
        {
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
