/*
 * Shows the name text's GameObject when its text is non-empty and hides it when the text is empty,
 * each time OnChangeText is called. The check looks only at the string length, so text made of
 * spaces still counts as non-empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Utage
{
    /// <summary>
    /// Change the name text and perform exclusion processing
    /// </summary>
    public class AdvNameText : MonoBehaviour
    {
        [SerializeField]
        public Text _nameText;

        public void OnChangeText()
        {
            if (0 < _nameText.text.Length)
            {
                _nameText.gameObject.SetActive(true);
            }
            else
            {
                _nameText.gameObject.SetActive(false);
            }
        }

    }
}
