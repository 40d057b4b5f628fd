using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Sinari.UI
{
    // The screen cover that stays through the scenes: a story fades in from it
    public class DontDestroyableSceneMisc : MonoBehaviour
    {
        public const float FadeInSeconds = 1f;

        [SerializeField] public Image _cover;

        // The player's input is held (a window or a fade has it)
        public bool CurInputState;

        public Sequence FadeInSequence()
        {
            var sequence = DOTween.Sequence();
            _cover.color = new Color(0f, 0f, 0f, 1f);
            sequence.Append(_cover.DOFade(0f, FadeInSeconds));
            return sequence;
        }
    }
}
