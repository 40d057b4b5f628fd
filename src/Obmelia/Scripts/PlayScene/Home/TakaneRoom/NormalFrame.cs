/*
 * Shows or hides the hung frame's visual by toggling its GameObject.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public class NormalFrame : MonoBehaviour, IShowable
    {
        public void Show() => gameObject.SetActive(true);
        public void Hide() => gameObject.SetActive(false);
    }
}
