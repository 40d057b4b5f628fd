/*
 * Defines the data behind an interaction menu entry and the button that displays it.
 * InteractionUIData holds a name, which is also the label's localization key, a click callback and
 * Available/Show flags; preset entries record themselves in LastSelected when invoked.
 * InteractionButton.Init copies the data, renames the GameObject and localizes the label. It maps
 * Available to raycast-based interactability and Show to the active state. Clicks reach
 * onPointerClick subscribers only while the button is interactable.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

namespace Obmelia.PlayScene
{
    public struct InteractionUIData
    {
        public string Name;

        public Action<InteractionUIData> OnClick;
        public bool Available;
        public bool Show;

        
        public InteractionUIData(string name, Action onClick, bool available = true, bool show = true)
        {
            Name = name;

            // Wraps the parameterless callback so it ignores the data argument. A null onClick
            // simply does nothing.
            OnClick = _ => onClick?.Invoke();
            Available = available;
            Show = show;
        }

        public string ButtonText
        {
            get => Name;
            set => Name = value;
        }

        // The entry last picked from a preset menu (heroine interactions)
        public static InteractionUIData LastSelected;

        /// <summary>
        /// A preset's callback stores the invoked entry in LastSelected instead of running an
        /// action.
        /// </summary>
        static InteractionUIData Preset(string key, bool available = true)
            => new InteractionUIData { Name = key, OnClick = data => LastSelected = data, Available = available, Show = true };

        /// <summary>
        /// Each access builds a fresh value.
        /// </summary>
        public static InteractionUIData ChangeInteraction => Preset("Interaction.Change");
        public static InteractionUIData HousekeepingDad => Preset("Interaction.HousekeepingDad");
        public static InteractionUIData ImpossibleDad => Preset("Interaction.ImpossibleDad", available: false);
    }
    public class InteractionButton : AdvButton
    {
        
        [SerializeField] public RectTransform RectTransform;
        [SerializeField] public Text _text;
        [SerializeField] public Image _buttonImage;

        public struct SelectionState
        {
            public InteractionUIData Data;
        }

        public SelectionState State;

        public event Action<InteractionButton> onPointerClick;

        // The rect whose position places the menu entries
        public RectTransform swapRectTransform => RectTransform;

        public void Init(InteractionUIData data)
        {
            State.Data = data;
            // Whitespace and '/' become '_', so "Open Door/Now" gives "Open_Door_Now". A null name
            // gives an empty object name.
            name = System.Text.RegularExpressions.Regex.Replace(data.Name ?? "", @"[\s/]", "_"); // the menu's entries are told apart by their entry
            // Drops earlier subscribers so a reused button does not fire handlers left from
            // previous data.
            onPointerClick = null;
            Text = LocalizeManager.LocalizeText(data.Name);
            Interactable = data.Available;
            gameObject.SetActive(data.Show);
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            // Base click handling always runs. Only the subscribers are gated by Interactable.
            if (Interactable) onPointerClick?.Invoke(this);
        }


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
            // Random starting tilt between -45° and 45°, then an endless linear yoyo toward a
            // random -90° to -60° over 8–12 s.
            gameObject.transform.eulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(-45f, 45f));

            var tweener = transform.DOLocalRotate(new Vector3(0f, 0f, UnityEngine.Random.Range(-90f, -60f)), UnityEngine.Random.Range(8f, 12f));
            tweener.SetEase(Ease.Linear);
            tweener.SetLoops(-1, LoopType.Yoyo);
        }
    }
}
