/*
 * Runs the nap on the tidy bed. Hovering swaps sprites for the time of day. A confirmed click
 * fades the screen, adds vitality scaled by the current time's recovery rate, briefly shows the
 * player state, then shows a closing nap line and fades back. Nothing responds unless Interactable
 * is set, and PlayerBed sets it only while the bed is not messy.
 */
using Cysharp.Threading.Tasks;
using Obmelia.UI.Window;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.PlayerRoom
{
    public class NormalPlayerBed : MonoBehaviour, IShowable, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public SpriteRenderer _spriteRenderer;

        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _normalSprites;

        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        public bool _interactable;

        /// <summary>
        /// Base vitality gained per nap, before time scaling.
        /// </summary>
        public const int BaseIncreaseVitalityByNap = 30;

        public bool Interactable { get => _interactable; set => _interactable = value; }
        public Sprite NormalSprite => _normalSprites.GetValueOrDefault(AppTime.CurrentTimeID);
        public Sprite HighlightSprite => _highlightSprites.GetValueOrDefault(AppTime.CurrentTimeID);
        /// <summary>
        /// The base is scaled by the current time's recovery rate and truncated toward zero. For
        /// example, a rate of 1.5 gives 45, and a rate of 0.33 gives (int)9.9 = 9.
        /// </summary>
        public int IncreaseVitalityByNap => (int)(BaseIncreaseVitalityByNap * AppTime.GetTimeData(AppTime.CurrentTimeID).VitalityRecoveryRate);

        public void Show() => gameObject.SetActive(true);

        public void Hide() => gameObject.SetActive(false);

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_interactable)
                _spriteRenderer.sprite = HighlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_interactable)
                _spriteRenderer.sprite = NormalSprite;
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (_interactable == false)
                return;

            // Picks the nap dialog entry whose condition value, read as a TimeID, matches the
            // current time.
            var dialogData = DialogFactory.GetSingleConditionData(Data.TableGroupID.CharacterPlayer, DialogID.HomeNap, (interactValue) => (TimeID)interactValue == AppTime.CurrentTimeID);
            var yesClicked = false;
            var dialog = UIWindowFactory.GetYesOrNoDialog(DialogFactory.GetText(dialogData), null, () => yesClicked = true);
            await dialog.ActivateUntilHidden();

            // Closing the dialog without pressing Yes leaves vitality unchanged and skips the
            // fade.
            if (yesClicked == false)
                return;

            await WindowManager.FadeIn();
            // Vitality is raised while the screen is faded in.
            Player.Vitality += IncreaseVitalityByNap;

            var gpmUi = UIWindowFactory.GetPlayerStateUI(Player.Vitality);
            gpmUi.Activate();
            await UniTask.WaitForSeconds(1f);
            
            gpmUi.Hide();

            // Uses the same lookup with an extra false argument, giving the line shown after the
            // nap.
            dialogData = DialogFactory.GetSingleConditionData(Data.TableGroupID.CharacterPlayer, DialogID.HomeNap, (interactValue) => (TimeID)interactValue == AppTime.CurrentTimeID, false);
            var result = UIWindowFactory.GetDialog(DialogFactory.GetText(dialogData));
            result.Activate();
            await UniTask.WaitForSeconds(0.5f);
            // The result dialog stays up across the fade-out, and the click handler waits until it
            // is hidden.
            await WindowManager.FadeOut();

            await result.WaitForHide();
        }
    }
}
