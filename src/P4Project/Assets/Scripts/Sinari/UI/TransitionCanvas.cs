using UnityEngine;
using UnityEngine.UI;

namespace Sinari.UI
{
    // The place card shown between two scenes: its background, its caption and the place's name
    public class TransitionCanvas : MonoBehaviour
    {
        /// <summary>
        /// These are set in the Inspector; no code here fills them.
        /// </summary>
        [SerializeField] public Image _backGround;
        [SerializeField] public Text _text;
        [SerializeField] public Text _trgText;
    }
}
