using System.Linq;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // A couple (her favour at its limit, CharacterManager.IsCouple) gets her couple event, and her own stories (IHeroineEvent
    // whose HeroineID is hers, which no other starter takes: bedtime, a spot's entry, a lit map spot) come once their own
    // CanSet holds: each waits in her event bubble (a HighlightType, which Heroine.OnPointerDown plays when she is clicked)
    // until it is played
    public partial class Heroine
    {
        public void OfferCoupleEvent()
        {
            var couple = FindObjectsByType<MonoBehaviourEventBase>(FindObjectsInactive.Include, FindObjectsSortMode.None)
                .FirstOrDefault(e => e is MioCoupleEvent mio && mio.CharacterID == CharacterID || e is TakaneCoupleEvent takane && takane.CharacterID == CharacterID);
            if (couple == null || !couple.CanSet || Body._bubble.EventBubble.transform.childCount > 0) return;
            Offer(couple);
        }

        public void OfferHeroineEvents()
        {
            foreach (var story in FindObjectsByType<MonoBehaviourEventBase>(FindObjectsInactive.Include, FindObjectsSortMode.None)
                         .Where(e => e is IHeroineEvent h && h.HeroineID == CharacterID && e is not ISleepStart && e is not IAutoStartEvent
                                     && !HighlightEventStarter.HighlightEvents.Contains(e.EventID))
                         .OrderBy(e => e.EventID))
                if (story.State != EventState.Complete && !EventManager.Instance.IsActivated(story.EventID) && story.CanSet) Offer(story);
        }

        void Offer(MonoBehaviourEventBase ev)
        {
            if (!ev.Activate()) return;
            var bubble = Body._bubble;
            var waiting = bubble.EventBubble.GetComponentInChildren<HighlightType>(true);
            if (waiting == null)
            {
                waiting = new GameObject(ev.EventID.ToString()).AddComponent<HighlightType>();
                waiting.transform.SetParent(bubble.EventBubble.transform, false);
            }
            waiting._candidates.Add(ev.EventID);
            bubble.PlayEventBubble(CharacterBubbleType.StoryExists);
        }
    }
}
