/*
 * Shows a button's label from ButtonUIData and makes it clickable only when IsAvailable returns
 * true at Init time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class ButtonUIBase : MonoBehaviour, IInitializable<ButtonUIData>
    {
        [SerializeField] public Button _button;
        [SerializeField] public Text _text;
        
        public virtual void Init(ButtonUIData data)
        {
            _text.text = data.Name;

            _button.interactable = data.IsAvailable();
        }
    }
}
