/*
 * Clean plush visual whose Show and Hide only toggle its game object.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    public class NormalFoxPlush : MonoBehaviour, IShowable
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
