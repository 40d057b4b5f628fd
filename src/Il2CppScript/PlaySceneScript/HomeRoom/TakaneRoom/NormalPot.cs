/*
 * Show collapses the pot to zero scale, and Hide does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public class NormalPot : MonoBehaviour, IShowable
    {
        #region IShowable

        public void Show()
        {
            transform.localScale = Vector3.zero;
        }

        public void Hide()
        {
        }

        #endregion
    }
}
