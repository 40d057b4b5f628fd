/*
 * Runs the broken-TV variant in the living room. It shows the normal sprite for the current time,
 * shows an interaction bubble on hover, and on click opens a choice dialog that starts a
 * mini-game. Init must receive the owning TV before the enter or click handlers run, because both
 * read _tv.IsWatchingTV. Once a chosen mini-game finishes, the click handler sets the TV's done
 * flag, shows the normal TV and switches this object's Interactable off, which hides the bubble
 * and resets the sprite.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.Utilities.ChoiceDialog;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public class GlitchTV : MonoBehaviour, IShowable, IInitializable<TV>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        
        /// <summary>
        /// Both sprite maps are read with the current TimeID on every access, so NormalSprite
        /// follows the clock with no refresh call.
        /// </summary>
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        [Space]
        [SerializeField] public InteractBubble _bubble;
        
        public TV _tv;
        
        public Sprite NormalSprite => _normalSprites[TimeUtility.CurrentTime];
        public Sprite HighlightSprite => _highlightSprites[TimeUtility.CurrentTime];

        public bool _interactable;

        /// <summary>
        /// Switching interaction off also hides the bubble and restores the normal sprite.
        /// Switching it on changes nothing visible until the pointer next enters.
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
        /// TV.Init calls this with itself. Enabling interaction here is also what lets TV.NeedFix
        /// become true.
        /// </summary>
        public void Init(TV tv)
        {
            _tv = tv;

            Interactable = true;
        }

        /// <summary>
        /// Returns to the idle look: the bubble is hidden and the sprite matches the current time.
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
        /// IsWatchingTV is true whenever the TV needs no fix, so the bubble appears only while a
        /// fix is pending and Interactable is on.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_tv.IsWatchingTV)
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
        /// The click is ignored when no fix is pending. Outside the accepted times it shows a
        /// refusal line. Otherwise it awaits the choice, runs the chosen mini-game and then retires
        /// this glitch view.
        /// </summary>
        public async void OnPointerClick(PointerEventData eventData)
        {
            if (_tv.IsWatchingTV)
            {
                return;
            }
            
            // BeforeSleep is accepted here, the same set of times that TV.NeedFix uses. For
            // example, at Noon only the refusal line is shown and no state changes.
            if (_interactable is false || TimeUtility.CurrentTime is not (TimeID.Morning or TimeID.Night or TimeID.BeforeSleep))
            {
                var noDo = LocalizationManager.Localize("对话_台词_特殊物体_杂物间_0027");

                this.ShowNormalSpecialDialog(noDo);
                return;
            }
            
            {
                // The prompt comes from a lambda, so it is chosen when the dialog shows: Morning
                // gets one line, and Night and BeforeSleep share the other.
                var dialog = NormalTable.GetDialog("对话_选项_小游戏_0010", () => {
                    if (TimeUtility.CurrentTime is TimeID.Morning)
                    {
                        return LocalizationManager.Localize("对话_台词_特殊物体_杂物间_0009");
                    }
                    else
                    {
                        return LocalizationManager.Localize("对话_台词_特殊物体_杂物间_0010");
                    }
                });
                
                var miniGameID = await dialog.ShowAsync();

                // Any other returned ID returns here, before the done flag is set, so the TV stays
                // broken and clickable.
                if (miniGameID is not MiniGameID.Clean and not MiniGameID.TV and not MiniGameID.Table)
                {
                    return;
                }

                _bubble.Hide();
                switch (miniGameID)
                {
                    case MiniGameID.Clean:
                    {
                        // The time is captured once, so the pushed parameter keeps the time of the
                        // click even if the clock moves during the game.
                        var currentTime = TimeUtility.CurrentTime;

                        // The using block scopes the "[时间]" parameter to this mini-game run.
                        // Morning and Night get their own words, and every other time shares a
                        // third.
                        using (LocalizationUtility.PushParameters(new LocalizationParameter("[时间]", () => currentTime switch
                               {
                                   TimeID.Morning => LocalizationManager.Localize("通用_词条_0006"),
                                   TimeID.Night => LocalizationManager.Localize("通用_词条_0008"),
                                   _ => LocalizationManager.Localize("通用_词条_0009"),
                               })))
                        {
                            var startDialog = new GeneralStartDialog(() => {
                                if (TimeUtility.CurrentTime is TimeID.Morning)
                                {
                                    return LocalizationManager.Localize("对话_台词_小游戏_阿绿收拾衣服_开始_1004");
                                }
                                else
                                {
                                    return LocalizationManager.Localize("对话_台词_小游戏_杂物间_清扫_1004");
                                }
                            });
                            var successDialog = new GeneralSuccessDialog(() => {
                                if (TimeUtility.CurrentTime is TimeID.Morning)
                                {
                                    return LocalizationManager.Localize("对话_台词_小游戏_阿绿收拾衣服_成功_2004");
                                }
                                else
                                {
                                    return LocalizationManager.Localize("对话_台词_小游戏_杂物间_清扫_2004");
                                }
                            });
                            var failDialog = new GeneralFailDialog(() => {
                                if (TimeUtility.CurrentTime is TimeID.Morning)
                                {
                                    return LocalizationManager.Localize("对话_台词_小游戏_阿绿收拾衣服_失败_3004");
                                }
                                else
                                {
                                    return LocalizationManager.Localize("对话_台词_小游戏_杂物间_清扫_3004");
                                }
                            });
                            // Each of the three dialogs picks its Morning or non-Morning line only
                            // when it is shown.
                            await MiniGameManager.MiniGameLevel(MiniGameID.Clean, startDialog, successDialog, failDialog);
                        }
                        break;
                    }
                    // TV and Table share one path: a fixed line, then the mini-game with no custom
                    // dialogs.
                    case MiniGameID.TV:
                    case MiniGameID.Table:
                        await this.ShowNormalSpecialDialog(LocalizationManager.Localize("对话_台词_特殊物体_杂物间_0011"));

                        await MiniGameManager.MiniGameLevel(miniGameID);
                        break;
                }
            }

            // This is reached after any of the three mini-games. Setting the flag makes TV.NeedFix
            // false, so the TV stops treating itself as broken.
            _tv._miniGameDone = true;
            
            _tv.Interactable = false;
            // NormalTV.Show decides for itself whether the screen is on or off at the current
            // time.
            _tv._normalTV.Show();
            Interactable = false;
        }
    }
}
