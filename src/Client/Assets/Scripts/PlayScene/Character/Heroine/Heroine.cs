/*
 * Connects an on-screen heroine to pointer input and sends clicks to the right game system. Init
 * sets up the base character and finds the date button by its hierarchy path. UpdateBubble
 * refreshes the body's bubble and then settles the event bubble. Pointer enter lifts the
 * character's canvas, shows the point image and refreshes the bubble. A pointer down tries, in
 * order, the couple result, a date request, an item hand-over, a talk event and finally the body's
 * own Interact, and stops at the first one that takes the click.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene
{
    public partial class Heroine : Character, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(CharacterID characterID)
        {
            base.Init(characterID);
            
            // GameObject.Find needs this exact path to exist and be active when Init runs;
            // otherwise GetComponent is called on null and throws.
            _dateButton = GameObject.Find("Canvas/Layout/DateButton").GetComponent<DateButton>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Show()
        {
            base.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Hide()
        {
            base.Hide();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateBubble()
        {
            Body.UpdateBubble();
            
            //길이가 0이면 HighlightType이 NC이건 뭐건 강제로 NC로 해줌. NC의 조건을 보고 되면 NC로, 안되면 아무것도 없는 상태로 되게 만들기 위함.
            bool isEventBubbleEmpty = Body._bubble.EventBubble.transform.childCount == 0;
            // An event bubble that already has a child is left alone; only an empty one is
            // refilled with GiftReaction or hidden, depending on CanCouple.
            if (isEventBubbleEmpty)
            {
                if (Body.CanCouple)
                {
                    Body._bubble.PlayEventBubble(CharacterBubbleType.GiftReaction);
                }
                else
                {
                    Body._bubble.HideEventBubble();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (Body._bubble.IsMouseOverlapsBubble) return;
            if (Body.Interactable is false) return;
            
            // Puts this character's canvas one sorting order above the canvas found by
            // GetComponentInParent.
            int canvasOrder = GetComponentInParent<Canvas>().sortingOrder;
            Canvas.sortingOrder = canvasOrder + 1;
            PointImage.transform.localPosition = new Vector3(PointImage.transform.localPosition.x, PointImage.transform.localPosition.y, -999);
            PointImage.gameObject.SetActive(value: true);
            
            UpdateBubble();
            Body._bubble.HighlightBubble();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerExit(PointerEventData eventData)
        {
            PointImage.gameObject.SetActive(value: false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async void OnPointerDown(PointerEventData eventData)
        {
            if (Body._bubble.IsMouseOverlapsBubble) return;

            int candidateLength = 0;
            // Only the first child of the event bubble is checked; with no child, candidateLength
            // stays 0 and the couple branch is skipped. E.g. in MainScene with CandidateLength 2,
            // HandleResultCouple runs and nothing else does.
            bool isEventBubbleEmpty = Body._bubble.EventBubble.transform.childCount == 0;
            if (isEventBubbleEmpty == false)
            {
                candidateLength = Body._bubble.EventBubble.transform.GetChild(0).GetComponent<HighlightType>().CandidateLength;
            }
            
            bool isCorrectScene = Managers.Scene.CurrentScene.name == nameof(Define.Scene.MainScene);
            bool isLocationChangeTarget = candidateLength > 0;
            if (isCorrectScene && isLocationChangeTarget)
            {
                HighlightType highlightType = Body._bubble.EventBubble.transform.GetChild(0).GetComponent<HighlightType>();
                await highlightType.HandleResultCouple();
                
                return;
            }
            
            if (await DateManager.Instance.AskDate(CharacterID)) return;
            if (await Mission.HeroineNeedItemMission.HeroineNeedItemMission.HandOver(CharacterID)) return;
            // HasEvent is read before Talk is called; when it was true the click ends after Talk,
            // otherwise Body.Interact follows.
            bool talkEvent = GameSystem.Instance.HeroineManager.HasEvent(CharacterID);
            GameSystem.Instance.HeroineManager.Talk(CharacterID);
            if (talkEvent) return;
            await Body.Interact();
        }
    }
}
