/*
 * Acts as one numbered FixLaptop button. Init(FixLaptop) binds its click to FixLaptop.Press and
 * puts back the normal sprite, label and text color, while Init(int) only stores the ID and leaves
 * the label for the next Init(FixLaptop) to update.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.FixLaptop
{
    public class FixLaptopButton : MonoBehaviour, IInitializable<FixLaptop>, IInitializable<int>
    {
        [SerializeField] public Button   _button;
        [SerializeField] public Image    _image;
        [SerializeField] public Text     _text;
        
        [SerializeField, Space] public Sprite _normalSprite;
        [SerializeField] public      Sprite _doneSprite;
        [SerializeField] public      Color  _normalTextColor;
        [SerializeField] public      Color  _doneTextColor;

        public int _id;
        
        #region Public 메서드
        public int ID
        {
            get => _id;
            set => _id = value;
        }
        
        public void Init(FixLaptop fixLapTop)
        {
            // Script-added listeners are removed first, so FixLaptop's repeated Init calls from
            // ResetButton and ClickButton keep a single Press handler.
            _button.onClick.RemoveAllListeners();

            _button.onClick.AddListener(() =>
                                        {
                                            fixLapTop.Press(this);
                                        });
            _image.sprite    = _normalSprite;
            // The label is taken from ID at this moment; a later Init(int) changes only the stored
            // ID.
            _text.text       = ID.ToString();
            _text.color      = _normalTextColor;
        }

        public void Init(int id)
        {
            ID = id;
        }
        #endregion
    }
}
