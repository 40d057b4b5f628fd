/*
 * Implements IShowable with empty Show and Hide methods, so only FoxStatue's activation of its
 * GameObject affects it.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.SecondFloor
{
    public class NormalFoxStatue : MonoBehaviour, IShowable
    {
        public void Show()
        {
        }

        public void Hide()
        {
        }
    }
}
