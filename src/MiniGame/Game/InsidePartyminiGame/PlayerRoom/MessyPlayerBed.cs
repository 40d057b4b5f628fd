using Cysharp.Threading.Tasks;
using Obmelia.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.PlayerRoom
{
    public partial class MessyPlayerBed : MonoBehaviour, IShowable, IInitializable<PlayerBed>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;
        
        [Space]
        [SerializeField] public InteractBubble _bubble;

        public PlayerBed _playerBed;
        
        public bool _interactable;

        public Sprite NormalSprite => _normalSprites[_playerBed.CurrentTime];
        public Sprite HighlightSprite => _highlightSprites[_playerBed.CurrentTime];

        #region Interactable

        public bool Interactable
        {
            get => _interactable;
            set
            {
                if (_interactable != value)
                {
                    _interactable = value;
                    
                    _bubble.Hide();
                    
                    _spriteRenderer.sprite = _interactable ? _highlightSprites[_playerBed.CurrentTime] : _normalSprites[_playerBed.CurrentTime];
                }
            }
        }

        #endregion
        
        #region Initialize

        public void Init(PlayerBed playerBed)
        {
            _playerBed = playerBed;
        }

        #endregion

        #region Show & Hide

        public void Show()
        {
        }

        public void Hide()
        {
           
        }

        #endregion

        #region Interact

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (TimeIndicatorButtonManager.Instance.IsTimeIndicatorButtonLongPress) return;

            _spriteRenderer.sprite = HighlightSprite;

            _bubble.Show();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (TimeIndicatorButtonManager.Instance.IsTimeIndicatorButtonLongPress) return;

            _spriteRenderer.sprite = NormalSprite;

            _bubble.Hide();
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (Interactable == false) return;
            
            if (TimeIndicator.Instance.CurrentTime == TimeID.Day)
            {
                _bubble.Hide();

                UnInteract();
                
                var bubbleInfo = _playerBed.PlayerRoom.HomeDialogDataSO.GetInteractBubbleInfo(BubbleContentID.Pass, false);
                
                await WakeUpAsamiFlow.Instance.StartBubbleDialog_None(bubbleInfo);

                _bubble.Show();
                
                Interactable = true;
                
                return;
            }
            
            _bubble.Hide();
            
            UnInteract();

            await MiniGameFlow_AsamiHukihajiGo.Instance.Execute();
            
            _bubble.Show();
                    
            Interactable = true;
        }
        

        #endregion
        
    }
}
