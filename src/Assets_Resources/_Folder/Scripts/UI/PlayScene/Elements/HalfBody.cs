/*
 * Half-body portrait drawn as one UI image. Show activates it and fades the image's alpha to full
 * over the given duration.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Obmelia.PlayScene
{
    public class HalfBody : HalfBodyBase
    {
        [SerializeField] public Image _image;


        public override void Show(float duration)
        {
            gameObject.SetActive(true);

            _image.DOFade(1f, duration).SetEase(Ease.OutQuad);
        }
    }


}
