/*
 * A shrine NPC spot whose only behaviour is a confirm sound on click and a noon-only interactable
 * state. Its speech bubble shows whenever it is interactable.
 */
using Cysharp.Threading.Tasks;
using Obmelia.Common;
using Obmelia.UI;
using System;
using UnityEngine;
using UnityEngine.EventSystems;


namespace Obmelia.PlayScene.Shrine.MainSector
{
    public partial class ShrineMainSectorKid : SpotObject, IInitializable, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public GameObject _bubble;
        public bool _interactable;
        
        public override bool Interactable
        {
            get
            {
                return _interactable;
            }
            
            set
            {
                _interactable = value;
                _bubble.SetActive(value);
            }
        }

        public void Init() {}

        public override void Show()
        {
            // Show only recolors the sprite; interactability is set by RefreshTimely.
            SetInteractableColor(Interactable);
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            TooltipHelper.Show(Data.SpotID.ToLocalization());
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            TooltipHelper.Hide();
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            UISound.Play(UISound.Type.ConfirmGeneral);
        }

        public void RefreshTimely()
        {
            // Any refresh state other than Noon turns the spot off and hides its bubble.
            if (Data.RefreshState == TimelyRefreshID.Noon)
            {
                Interactable = true;
            }
            else
            {
                Interactable = false;
            }
        }
    }
}
