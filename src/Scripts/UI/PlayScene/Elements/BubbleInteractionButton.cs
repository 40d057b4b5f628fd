/*
 * Interaction button whose hit area is the bubble image. Clearing Interactable keeps the bubble
 * visible but stops it receiving clicks. Each enable gives it a random tilt and starts an endless
 * back-and-forth rotation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Obmelia.PlayScene
{
    public class BubbleInteractionButton : InteractionButton
    {
        [SerializeField] public Image _bubble;

        public override bool Interactable
        {
            get => _bubble.raycastTarget;
            set => _bubble.raycastTarget = value;
        }


        public void OnEnable()
        {
            gameObject.transform.eulerAngles = new Vector3(0, 0, Random.Range(-45f, 45f));

            var tweener = transform.DOLocalRotate(new Vector3(0f, 0f, Random.Range(-90f, -60f)), Random.Range(8f, 12f));
            tweener.SetEase(Ease.Linear);
            tweener.SetLoops(-1, LoopType.Yoyo);
        }
    }
}
