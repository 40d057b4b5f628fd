/*
 * Implements IShowable minimally: Show resets the object's local scale to one, and Hide leaves
 * everything unchanged.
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
            transform.localScale = Vector3.one;
        }

        public void Hide()
        {
        }

        #endregion
    }
}
