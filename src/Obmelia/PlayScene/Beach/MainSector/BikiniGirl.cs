/*
 * A bikini girl whose data ID comes from the projector and her own ID, who is shown only inside
 * her time window, and whose sprites change with the time of day.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BikiniGirl : SpotObject, IInitializable<int>
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        public int ID { get; set; }

        /// <summary>
        /// Both sprite lookups use the current TimeID; a time with no entry throws.
        /// </summary>
        public Sprite NormalSprite => _normalSprites[DataManager.Instance.Play.Time.Time];
        public Sprite HighlightSprite => _highlightSprites[DataManager.Instance.Play.Time.Time];


        public void Init(int id)
        {
            ID = id;
            // Projector ID times 10 plus the girl ID, e.g. projector 2 and girl 3 give data ID 23.
            DataID = (DataID)(DataManager.Instance.Play.Projector.ProjectorID * 10 + ID);
            
            // The accessibility interval list is indexed by girl ID, so it needs an entry for
            // every ID used.
            TimeID startTime = DataManager.Instance.Play.Time.AccessibilityIntervalList[ID].startTime;
            TimeID endTime = DataManager.Instance.Play.Time.AccessibilityIntervalList[ID].endTime;
                
            Interactable = DataManager.Instance.Play.Time.IsIncluded(startTime, endTime);
            
            if (Interactable)
                Show();
            else
                base.Hide(); 
        }
        
        public override void Show()
        {
            base.Show();
        }
        
        public override void Hide()
        {
            // Non-interactable girls ignore Hide requests.
            if (Interactable)
                base.Hide();
        }
    }
}
