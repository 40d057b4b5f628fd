/*
 * Shows or hides the selection image and fades the name text's alpha to 0.6 when selected or 0.8
 * when not, over 0.4 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

namespace Obmelia.PlayScene
{
    public partial class MiniMapSector : AdvButton
    {
        [SerializeField] public Image _selectImage;

        public void SetSelect(bool isSelect)
        {
            _selectImage.enabled = isSelect;

            _nameText.DOFade(isSelect ? 0.6f : 0.8f, 0.4f);
        }
    }
}
