using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Obmelia.PlayScene
{
    public struct InteractionUIData
    {
        public string Name;

        public Action OnClick;
        public bool Available;
        public bool Show;

        
        public InteractionUIData(string name, Action onClick, bool available = true, bool show = true)
        {
            Name = name;

            OnClick = onClick;
            Available = available;
            Show = show;
        }
    }
    public class InteractionButton : AdvButton
    {
        
        [SerializeField] public RectTransform RectTransform;
        [SerializeField] public Text _text;


        public string Text 
        {
            get => _text.text;
            set => _text.text = value;
        }
        public override bool Interactable
        {
            get => _buttonImage.raycastTarget;
            set => _buttonImage.raycastTarget = value;
        }
        

        public void OnEnable()
        {
            gameObject.transform.eulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(-45f, 45f));

            var tweener = transform.DOLocalRotate(new Vector3(0f, 0f, UnityEngine.Random.Range(-90f, -60f)), UnityEngine.Random.Range(8f, 12f));
            tweener.SetEase(Ease.Linear);
            tweener.SetLoops(-1, LoopType.Yoyo);
        }
    }
}
