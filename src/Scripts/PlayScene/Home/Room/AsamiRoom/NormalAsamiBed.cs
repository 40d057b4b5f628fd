/*
 * Tidy bed visual that shows or hides by toggling its game object's active state.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    public class NormalAsamiBed : MonoBehaviour, IShowable
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
