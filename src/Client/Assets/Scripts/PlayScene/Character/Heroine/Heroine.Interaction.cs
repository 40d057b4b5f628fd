using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Event.Talk;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Her bubble's menu (CommonUIManager.StartBubbleInteraction; the bubble takes its own clicks, see OnPointerDown): her talk
    // event, as often a day as CharacterManager.MaxDailyTalkCount allows, and a gift (CommonUIManager.SelectGift)
    public partial class Heroine
    {
        public UniTask OpenInteraction()
        {
            var talk = TalkEvent();
            bool canTalk = talk != null && PlayManager.PlayData.HeroineData.Characters[CharacterID].TodayTalkCount < CharacterManager.Instance.MaxDailyTalkCount;
            return CommonUIManager.Instance.StartBubbleInteraction(new List<InteractionUIData>
            {
                new("Interaction.Talk", () => Talk(talk).Forget(), canTalk),
                new("Interaction.Gift", () => Gift().Forget()),
            });
        }

        // her talk event in the scene: the one with the favour gauge (NewTalkEventBase) where she has one, else the old one
        MonoBehaviourEventBase TalkEvent() =>
            (MonoBehaviourEventBase)FindObjectsByType<NewTalkEventBase>(FindObjectsInactive.Include, FindObjectsSortMode.None).FirstOrDefault(t => t.CharacterID == CharacterID)
            ?? FindObjectsByType<TalkEventBase>(FindObjectsInactive.Include, FindObjectsSortMode.None).FirstOrDefault(t => t.CharacterID == CharacterID);

        async UniTask Talk(MonoBehaviourEventBase talk)
        {
            await talk.Play(false);
            CharacterManager.Instance.IncreaseTodayTalkCount(CharacterID);
        }

        // a given gift gets her reaction lines
        async UniTask Gift()
        {
            int GiftCount() => PlayManager.PlayData.HeroineData.Characters[CharacterID].TodayGiftCount;
            var given = GiftCount();
            await CommonUIManager.Instance.SelectGift(CharacterID);
            if (GiftCount() > given) await CommonUIManager.Instance.StartHeroineDialogue(Body.GiftReactionDialogueDatas);
        }
    }
}
