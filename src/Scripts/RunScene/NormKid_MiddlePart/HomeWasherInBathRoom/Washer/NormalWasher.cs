/*
 * Shows the clean washer; it has no interaction, and Show and Hide only toggle its GameObject.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.BathRoom
{
    public class NormalWasher : MonoBehaviour, IShowable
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
