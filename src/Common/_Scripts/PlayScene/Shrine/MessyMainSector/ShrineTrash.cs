/*
 * A clickable trash spot in the messy shrine, keyed by its index in ShrineCleaning. It stays
 * hidden once its ID leaves ShrineTrashIDs. After dark a click shows the owner's night dialogue;
 * otherwise it opens the cleaning sector while cleaning is unfinished.
 */
using Obmelia.UI;
using Obmelia.UI.Tutorial;
using System.Runtime.CompilerServices;
using Obmelia.Common;
using UnityEngine;
using UnityEngine.EventSystems;


namespace Obmelia.PlayScene.Shrine.MessyMainSector
{
    public partial class ShrineTrash : SpotObject, IInitializable<int, ShrineCleaning>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public GameObject _bubble;
        public bool _interactable;
        
        public override bool Interactable
        {
            get
            {
                return _interactable;
            }
            
            // The speech bubble follows interactability, so _bubble must be assigned before this
            // setter runs.
            set
            {
                _interactable = value;
                _bubble.SetActive(value);
            }
        }
        
        public ShrineCleaning _cleaning;
        public int _id;
        
        public void Init(int id, ShrineCleaning cleaning)
        {
            _id = id;
            _cleaning = cleaning;
            
            var shrineTrashIDs = gpm.PlayData.GameData.ShrineCleaningDTO.ShrineTrashIDs;
            // An ID missing from the remaining list means this trash was already cleaned, so it
            // starts disabled and inactive.
            if (shrineTrashIDs.Contains(id) == false)
            {
                Interactable = false;
                gameObject.SetActive(false);
            }
        }

        public override void Show()
        {
            SetInteractableColor(Interactable);

            var shrineTrashIDs = gpm.PlayData.GameData.ShrineCleaningDTO.ShrineTrashIDs;
            // Checked again on each Show, so a trash cleaned since Init hides here.
            gameObject.SetActive(shrineTrashIDs.Contains(_id));
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            TooltipHelper.Show(Data.SpotID.ToLocalization());
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            TooltipHelper.Hide();
        }
        
        public void OnPointerClick(PointerEventData eventData)
        {
            UISound.Play(UISound.Type.ConfirmGeneral);

            var time = TimeUtil.CurrentTimeID;
            if (time == TimeID.Night)
            {
                FullscreenDialogueController.Instance.GetDialogue(_cleaning.NightDialogue);
            }
            else
            {
                // Clicks stop once the clean count reaches the maximum, the same test
                // CleanCompleted uses.
                if (gpm.PlayData.GameData.ShrineCleaningDTO.CleanCount >= ShrineCleaning.MaxCleanCount) return;

                // The sector switch is started without awaiting, so the guide step runs right
                // after it begins.
                _ = gpm.PlayScene.Spot.SwitchSector(Define.SpotType.ShrineMessyMainCleaning);

                gpm.Guide.TryProgress(Guide.ID.ShrineMessy_WatchCleaning);
            }
        }
    }
}
