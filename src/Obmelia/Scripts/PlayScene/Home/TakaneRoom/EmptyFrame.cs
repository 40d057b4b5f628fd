/*
 * Placeholder shown where the room frame is not hung, owned by a Frame passed in through Init.
 * Hovering swaps its sprite by time and toggles a bubble. Clicking while the present timeline is
 * current takes the frame down from the past or future and asks for confirmation to hang it in the
 * present, updating the Stage5 status objects. Init must run before any click, because the click
 * reads the owning frame.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public class EmptyFrame : MonoBehaviour, IShowable, IInitializable<Frame>, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;
        [Space(10)]
        [SerializeField] public InteractBubble _bubble;

        public Frame _frame;

        public Sprite NormalSprite => _normalSprites[MultiverseSystem.CurrentMultiverse.CurrentTime];
        public Sprite HighlightSprite => _highlightSprites[MultiverseSystem.CurrentMultiverse.CurrentTime];

        public void Init(Frame frame)
        {
            _frame = frame;
        }

        public void Show() => gameObject.SetActive(true);
        public void Hide() => gameObject.SetActive(false);

        public bool _interactable;

        public bool Interactable 
        { 
            get 
            {
                // The stored flag is required first. Past then always allows interaction, while
                // Present and Future need the current timeline to hold their Stage5 status.
                if (!_interactable) return false;

                return MultiverseSystem.CurrentMultiverse.CurrentTime switch
                {
                    TimeID.Past => true,
                    TimeID.Present => MultiverseSystem.CurrentMultiverse.CurrentTimeline.TryGetStage<PresentStage5Status>(out _),
                    TimeID.Future => MultiverseSystem.CurrentMultiverse.CurrentTimeline.TryGetStage<FutureStage5Status>(out _),
                    _ => false
                }; 
            } 
            set => _interactable = value;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!Interactable) return;

            _bubble.Show();
            _spriteRenderer.sprite = HighlightSprite;
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            if (!Interactable) return;

            _bubble.Hide();
            _spriteRenderer.sprite = NormalSprite;
        }

        /// <summary>
        /// Like the pool machine, this is async void, and everything after the confirmation await
        /// runs against whatever timeline state exists when the popup closes.
        /// </summary>
        public async void OnPointerClick(PointerEventData eventData)
        {
            /// 通常ならばここでは操作不可
            if (!Interactable) return;

            // All three timelines must exist and the present one must be current; otherwise the
            // click does nothing.
            if (MultiverseSystem.CurrentMultiverse.TryGetTimeline<PastTimeline>(out var pastTimeline) &&
                MultiverseSystem.CurrentMultiverse.TryGetTimeline<PresentTimeline>(out var presentTimeline) &&
                MultiverseSystem.CurrentMultiverse.TryGetTimeline<FutureTimeline>(out var futureTimeline) &&
                MultiverseSystem.CurrentMultiverse.CurrentTimeline == presentTimeline)
            {
                /// どのタイムラインでもフレームが外されている状態
                bool IsFrameOff;

                /// どちらかのタイムラインでフレームが使用状態になっている
                if (_frame.IsUsingBed)
                {
                    /// 過去にかけられているか判定
                    if (pastTimeline.TryGetToStage<PastStage5Status>(out var pastStage5Status))
                    {
                        // Once the past timeline's TryGetToStage succeeds, only a frame sitting on
                        // Past can be removed; any other CurrentFrame ends the click.
                        if (_frame.CurrentFrame == FrameID.Past)
                        {
                            _frame.CurrentFrame = FrameID.None;
                            // CurrentFrame was just set to None, so this comparison always stores
                            // false in the past stage status.
                            pastTimeline.GetStage<PastStage5Status>().HasRoomFrame = _frame.CurrentFrame == FrameID.Past;

                            IsFrameOff = true;
                        }
                        else
                        {
                            return;
                        }
                    }
                    /// 未来にかけられているか判定
                    else if (futureTimeline.TryGetToStage<FutureStage5Status>(out var futureStage5Status))
                    {
                        // In this branch the removal condition is CurrentFrame being Present, and
                        // it stores false into the future stage status the same way.
                        if (_frame.CurrentFrame == FrameID.Present)
                        {
                            _frame.CurrentFrame = FrameID.None;
                            futureTimeline.GetStage<FutureStage5Status>().HasRoomFrame = _frame.CurrentFrame == FrameID.Present;

                            IsFrameOff = true;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // In use but neither timeline passes TryGetToStage: IsFrameOff is false
                        // and the click ends without a popup.
                        IsFrameOff = false;
                    }
                }
                else
                {
                    // A frame not in use in the current timeline goes straight to the confirmation
                    // popup.
                    IsFrameOff = true;
                }

                if (IsFrameOff)
                {
                    // Declining the popup returns without changing any state.
                    if (await HomeManager.Instance.GetGameStateGroup<HomeRoomGameState>().TalkPreConfirmationPopup("フレームは外されている。", "{Nanami}ナナミ"))
                    {
                        // The three calls run in order Present, Past, Future, and each result
                        // replaces its local. Only presentTimeline is read afterwards.
                        presentTimeline = _frame.Home.ChangeTimeline(TimeID.Present);
                        pastTimeline = _frame.Home.ChangeTimeline(TimeID.Past);
                        futureTimeline = _frame.Home.ChangeTimeline(TimeID.Future);

                        PresentStage5Status presentStage5Status = presentTimeline.GetStage<PresentStage5Status>();

                        // IsUsingBed is read after CurrentFrame becomes Present, so the stored
                        // value depends on which timeline is current after the ChangeTimeline
                        // calls. HasRoomFrame is always true here.
                        _frame.CurrentFrame = FrameID.Present;
                        presentStage5Status.IsUsingBed = _frame.IsUsingBed;
                        presentStage5Status.HasRoomFrame = _frame.CurrentFrame == FrameID.Present;
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
    }
}
