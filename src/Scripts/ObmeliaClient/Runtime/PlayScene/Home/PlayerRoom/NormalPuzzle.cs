/*
 * Shows or hides the finished puzzle's game object; Puzzle swaps it with the empty version.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.PlayerRoom
{
    public class NormalPuzzle : MonoBehaviour, IShowable
    {
        public void Show() => gameObject.SetActive(true);

        public void Hide() => gameObject.SetActive(false);
    }
}
