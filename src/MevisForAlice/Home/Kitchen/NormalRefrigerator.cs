/*
 * Shows or hides the refrigerator by activating its game object; Interactable is only stored and
 * is not read here.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class NormalRefrigerator : MonoBehaviour, IShowable
    {
        public bool Interactable { get; set; }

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
