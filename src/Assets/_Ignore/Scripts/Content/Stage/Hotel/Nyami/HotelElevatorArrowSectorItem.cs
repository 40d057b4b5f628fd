/*
 * Sets up one elevator arrow button for a sector, using the HotelElevatorSelectUI that owns it.
 * Init hides the button when the selector has a scenario for the sector. It disables the button
 * and stops early when the sector can't be reached. Otherwise it highlights the button if it is
 * the current sector and routes clicks back to the selector's OnClick with itself and the sector.
 */
using Obmelia.PlayScene.Hotel;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class HotelElevatorArrowSectorItem : AdvButton, IInitializable<HotelElevatorSelectUI, SectorID, string>
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        
        [SerializeField] public Image _image;
        [SerializeField] public Text _floorText;

        [Space] [SerializeField] public Sprite _normalSprite;
        [SerializeField] public Sprite _highlightSprite;

        [SerializeField] public Color _normalTextColor;
        [SerializeField] public Color _highlightTextColor;

        public void Init(HotelElevatorSelectUI hotelElevatorSelectUI, SectorID sectorID, string floor)
        {
            Init();
            // This sound plays every time Init runs, separate from the click sound set below.
            SoundManager.Instance.Play("Elevator_Button");

            // Alpha 0 only hides the button and does not block raycasts, so a hidden but reachable
            // item still gets the click handler.
            _canvasGroup.alpha = hotelElevatorSelectUI.HasScenario(sectorID) ? 0f : 1f;

            _floorText.text = floor;
            
            if (!hotelElevatorSelectUI.CanMoveTo(sectorID))
            {
                this.interactable = false;
                return;
            }
            
            SetHighlightState(hotelElevatorSelectUI._currentSectorID == sectorID);

            onClick.SetSound("Elevator_Button");
            
            onClick.Set(() =>
            {
                hotelElevatorSelectUI.OnClick(this, sectorID);
            });
        }

        public override void SetHighlightState(bool isHighlight)
        {
            if (isHighlight)
            {
                this._image.sprite = this._highlightSprite;
                this._floorText.color = this._highlightTextColor;
            }
            else
            {
                this._image.sprite = this._normalSprite;
                this._floorText.color = this._normalTextColor;
            }
        }
    }
}
