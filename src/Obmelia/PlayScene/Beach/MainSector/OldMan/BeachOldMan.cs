/*
 * The old man becomes interactable only in the morning once the beach-34 finish flag is set, with
 * a bubble shown to match. Init fixes his data ID to Beach_034 and stores the beach cleaning he
 * finishes. A click walks the player over, waits for interaction, records the urchin mission,
 * pushes the player by (0, -150, 0), finishes the cleaning and turns him off.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Beach.MainSector.OldMan
{
    public partial class BeachOldMan : SpotObject, IInitializable<BeachCleaning>, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public GameObject _bubble;

        public bool _interactable;
        
        public BeachCleaning _beachCleaning;
        
        
        public override bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
                // The bubble follows the flag, so it is visible exactly while he can be clicked.
                _bubble.SetActive(value);
            }
        }

        
        public void Init(BeachCleaning beachCleaning)
        {
            DataID = DataID.Beach_034;
            // The only assignment of _beachCleaning, so Init must run before a click reaches
            // FinishBeachCleaning.
            _beachCleaning = beachCleaning;
        }
        
        public override void Show()
        {
            RefreshTimely();
        }
        
        public void RefreshTimely()
        {
            // Both conditions are rechecked on every tick: outside the morning he is hidden even
            // after the flag is set.
            Interactable = GameManager.Instance.Total.IntroChecker.GetIFlag((int)IntroType.Play_035_Beach,(int)BeachFlagID.Beach_34_Finish ) &&
                           DataManager.Instance.Play.Time.Time is TimeID.Morning;
                           
            // Visibility equals interactability here.
            base.Show(Interactable);
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!_interactable)
                return;
            
            _animator.SetBool("Highlighted", true);
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            // Clears the highlight whatever the flag says.
            _animator.SetBool("Highlighted", false);
        }
        
        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!_interactable)
                return;

            // Here the camera move is awaited, then the state wait polls each frame until the
            // player is interacting.
            await GameManager.Instance.Play.Camera.Main.MoveAndInteract(GameManager.Instance.Play.Player, transform);
            await UniTask.WaitUntil(() => GameManager.Instance.Play.Player.State == CharacterState.Interact);
			
			GameManager.Instance.Play.MissionTransitioner.HaveKillUrchin();
            
            // Pushes the player inward by -150 on the y axis after the mission is recorded.
            GameManager.Instance.Play.Player.DirectInnerForward(new (0.0f, -150.0f, 0.0f));
            
            _beachCleaning.FinishBeachCleaning();
            // Disables him after the cleaning is finished, until a later refresh sets him
            // interactable again.
            Interactable = false;
        }
    }
}
