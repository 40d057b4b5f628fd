/*
 * An elevator list entry for one sector that adds a name label, a mini-game badge and a
 * tutorial-only visibility filter to the arrow item's setup. Init with the selector, sector and
 * floor follows the same path as the arrow item and also records _sectorID. Init with a name sets
 * the label and shows the badge when MiniGameManager lists any hotel mini games it can set. In the
 * Tutorial scene, OnEnable overrides the canvas group each time the object is enabled.
 */
using Obmelia.PlayScene.Hotel;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class HotelElevatorListSectorItem : AdvButton, IInitializable<HotelElevatorSelectUI, SectorID, string>, IInitializable<string>
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        
        [SerializeField] public Image _image;
        [SerializeField] public Text _floorText;
        [SerializeField] public Text _nameText;
        [SerializeField] public Image _badgeImage;

        [Space] [SerializeField] public Sprite _normalSprite;
        [SerializeField] public Sprite _highlightSprite;

        [SerializeField] public Color _normalTextColor;
        [SerializeField] public Color _highlightTextColor;

        public SectorID _sectorID;

        public void Init(HotelElevatorSelectUI hotelElevatorSelectUI, SectorID sectorID, string floor)
        {
            Init();
            SoundManager.Instance.Play("Elevator_Button");
            
            // The sector is stored before the reachability check, so disabled entries still record
            // it.
            _sectorID = sectorID;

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

        public void Init(string name)
        {
            _nameText.text = name;

            _badgeImage.gameObject.SetActive(MiniGameManager.Instance.CanSetHotelMiniGames().Count > 0);
        }

        public override void SetHighlightState(bool isHighlight)
        {
            if (isHighlight)
            {
                this._image.sprite = this._highlightSprite;
                this._floorText.color = this._highlightTextColor;
                this._nameText.color = this._highlightTextColor;
            }
            else
            {
                this._image.sprite = this._normalSprite;
                this._floorText.color = this._normalTextColor;
                this._nameText.color = this._normalTextColor;
            }
        }

        public void OnEnable()
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != nameof(SceneType.Tutorial))
            {
                return;
            }

            // In the tutorial, only entries whose parent sits at sibling index 5 or 12 stay shown
            // and clickable. Every other entry gets alpha 0 and blocksRaycasts false, so it can't
            // be clicked.
            var visible = this.transform.parent.GetSiblingIndex() == 5 || 
                          this.transform.parent.GetSiblingIndex() == 12;

            // If Init runs after this, its alpha assignment replaces this one, while
            // blocksRaycasts keeps the value set here.
            _canvasGroup.alpha = visible ? 1 : 0;
            _canvasGroup.blocksRaycasts = visible;
        }
    }
}
