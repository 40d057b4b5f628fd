using System.Linq;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // A couple (her favour at its limit, CharacterManager.IsCouple) gets her couple event: it waits in her event bubble
    // (a HighlightType, which Heroine.OnPointerDown plays when she is clicked) until it is played
    public partial class Heroine
    {
        public void OfferCoupleEvent()
        {
            var couple = FindObjectsByType<MonoBehaviourEventBase>(FindObjectsInactive.Include, FindObjectsSortMode.None)
                .FirstOrDefault(e => e is MioCoupleEvent mio && mio.CharacterID == CharacterID || e is TakaneCoupleEvent takane && takane.CharacterID == CharacterID);
            var bubble = Body._bubble;
            if (couple == null || !couple.CanSet || bubble.EventBubble.transform.childCount > 0) return;
            EventManager.Instance.ActivateEvent(couple.EventID);
            var waiting = new GameObject(couple.EventID.ToString()).AddComponent<HighlightType>();
            waiting.transform.SetParent(bubble.EventBubble.transform, false);
            waiting._candidates.Add(couple.EventID);
            bubble.PlayEventBubble(CharacterBubbleType.StoryExists);
        }
    }
}
