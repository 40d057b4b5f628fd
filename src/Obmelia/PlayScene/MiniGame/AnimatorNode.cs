using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame
{
    // The heroine beside a mini-game board: Talk(n) plays her talk animation and shows her n-th line
    public class AnimatorNode : MonoBehaviour
    {
        [SerializeField] public Animator _animator;
        [SerializeField] public Text _text;
        [SerializeField] public string[] _lines;

        public void Talk(int index)
        {
            // A missing list or an index out of range leaves the text as it is.
            if (_lines == null || index < 0 || index >= _lines.Length) return;
            // The animator is optional; the line still shows without it.
            if (_animator != null) _animator.SetTrigger("Talk");
            _text.text = _lines[index];
            _text.gameObject.SetActive(true);
        }
    }
}
