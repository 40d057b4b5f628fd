/*
 * Runs the dirty-table variant in the living room. It shows the time's normal sprite, shows a
 * bubble on hover, and on click opens a choice dialog that starts a mini-game. Init must pass in
 * the owning Table before the enter or click handlers run, because both read _table.IsUsingTable.
 * When a chosen mini-game completes, the click handler sets the table's done flag, shows the
 * normal table and turns this object's Interactable off, which hides the bubble and restores the
 * normal sprite.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public class DirtyTable : MonoBehaviour, IShowable, IInitializable<Table>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        
        /// <summary>
        /// These maps are indexed by the current TimeID on each read, so the sprite shown depends
        /// on when NormalSprite is evaluated.
        /// </summary>
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;
        
        [Space]
        [SerializeField] public InteractBubble _bubble;
        
        public Table _table;

        public Sprite NormalSprite => _normalSprites[TimeUtility.CurrentTime];
        public Sprite HighlightSprite => _highlightSprites[TimeUtility.CurrentTime];

        public bool _interactable;

        /// <summary>
        /// Only the false case has side effects: the bubble closes and the sprite returns to
        /// normal. Setting true just re-enables the pointer handlers.
        /// </summary>
        public bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;

                if (_interactable is false)
                {
                    _bubble.Hide();
                    _spriteRenderer.sprite = NormalSprite;
                }
            }
        }

        /// <summary>
        /// Table.Init passes itself here. Turning interaction on is also a condition of
        /// Table.NeedClean.
        /// </summary>
        public void Init(Table table)
        {
            _table = table;
            
            Interactable = true;
        }

        /// <summary>
        /// Resets the look: no bubble, and the normal sprite for the current time.
        /// </summary>
        public void Show()
        {
            _bubble.Hide();
            _spriteRenderer.sprite = NormalSprite;
        }

        /// <summary>
        /// Performs the same reset as Show.
        /// </summary>
        public void Hide()
        {
            _bubble.Hide();
            _spriteRenderer.sprite = NormalSprite;
        }

        /// <summary>
        /// IsUsingTable is the negation of NeedClean, so hovering shows nothing once no cleaning is
        /// pending.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_table.IsUsingTable)
            {
                return;
            }
            
            if (Interactable)
            {
                _bubble.Show();
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _bubble.Hide();
        }

        /// <summary>
        /// The click runs in this order: ignore it if no cleaning is pending, refuse outside the
        /// accepted times, otherwise await the choice, play the selected mini-game and retire this
        /// view.
        /// </summary>
        public async void OnPointerClick(PointerEventData eventData)
        {
            if (_table.IsUsingTable)
            {
                return;
            }
            
            // Only Morning and Night are accepted, while Table.NeedClean also counts BeforeSleep.
            // At BeforeSleep the dirty table can therefore be shown, but a click gives the refusal
            // line.
            if (_interactable is false || TimeUtility.CurrentTime is not (TimeID.Morning or TimeID.Night))
            {
                var noDo = LocalizationManager.Localize("对话_台词_特殊物体_厨房_0041");

                this.ShowNormalSpecialDialog(noDo);
                return;
            }

            {
                // The prompt lambda is evaluated when the dialog appears: one line for Morning and
                // another for Night.
                var dialog = NormalTable.GetDialog("对话_选项_小游戏_0012", 
                     () => TimeUtility.CurrentTime is TimeID.Morning
                         ? LocalizationManager.Localize("对话_台词_特殊物体_厨房_0024")
                         : LocalizationManager.Localize("对话_台词_特殊物体_厨房_0031"));

                var miniGameID = await dialog.ShowAsync();
                
                // Any other returned ID exits before the flags below, so the table stays dirty and
                // clickable.
                if (miniGameID is not MiniGameID.Clean and not MiniGameID.Table and not MiniGameID.TV)
                {
                    return;
                }
                
                _bubble.Hide();
                switch (miniGameID)
                {
                    case MiniGameID.Clean:
                    {
                        // The captured time fixes the pushed parameter's wording at the moment of
                        // the click, even if the clock advances mid-game.
                        var currentTime = TimeUtility.CurrentTime;
                        
                        // The parameter is active only inside the using block, which spans the
                        // start, success and fail dialogs of this run.
                        using (LocalizationUtility.PushParameters(new LocalizationParameter("[时间]", () => currentTime switch
                               {
                                   TimeID.Morning => LocalizationManager.Localize("通用_词条_0006"),
                                   TimeID.Night => LocalizationManager.Localize("通用_词条_0008"),
                                   _ => LocalizationManager.Localize("通用_词条_0009")
                               })))
                        {
                            var startDialog = new GeneralStartDialog(() => {
                                if (TimeUtility.CurrentTime is TimeID.Morning)
                                {
                                    return LocalizationManager.Localize("对话_台词_小游戏_晨光厨房_清扫_1005-1");
                                }
                                else
                                {
                                    return LocalizationManager.Localize("对话_台词_小游戏_夜幕厨房_清扫_1005-1");
                                }
                            });
                            var successDialog = new GeneralSuccessDialog(() => {
                                if (TimeUtility.CurrentTime is TimeID.Morning)
                                {
                                    return LocalizationManager.Localize("对话_台词_小游戏_晨光厨房_清扫_2005-1");
                                }
                                else
                                {
                                    return LocalizationManager.Localize("对话_台词_小游戏_夜幕厨房_清扫_2005-1");
                                }
                            });
                            var failDialog = new GeneralFailDialog(() => {
                                if (TimeUtility.CurrentTime is TimeID.Morning)
                                {
                                    return LocalizationManager.Localize("对话_台词_小游戏_晨光厨房_清扫_3005-1");
                                }
                                else
                                {
                                    return LocalizationManager.Localize("对话_台词_小游戏_夜幕厨房_清扫_3005-1");
                                }
                            });
                            
                            // miniGameID is Clean on this branch, so this call is the same as
                            // passing MiniGameID.Clean.
                            await MiniGameManager.MiniGameLevel(miniGameID, startDialog, successDialog, failDialog);
                        }
                        
                        break;
                    }
                    
                    case MiniGameID.TV:
                    case MiniGameID.Table:
                        // Unlike GlitchTV, the line shown before these mini-games depends on
                        // whether it is Morning.
                        await this.ShowNormalSpecialDialog(TimeUtility.CurrentTime is TimeID.Morning
                            ? LocalizationManager.Localize("对话_台词_特殊物体_晨光厨房_0032")
                            : LocalizationManager.Localize("对话_台词_特殊物体_夜幕厨房_0040-1"));
                        
                        await MiniGameManager.MiniGameLevel(miniGameID);
                        break;
                }
            }

            // This is reached after any of the three mini-games. The flag makes Table.NeedClean
            // false at every time from now on.
            _table._miniGameDone = true;

            _table.Interactable = false;
            _table._normalTable.Show();
            Interactable = false;
        }
    }
}
