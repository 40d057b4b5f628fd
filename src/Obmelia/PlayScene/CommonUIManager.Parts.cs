using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // Its Init's two steps run in the play scene's phases: SubscribeObserver with the other managers' (after their Init), then ApplyPlayData
    public partial class CommonUIManager : ISubscriber
    {
        #region HUD data
        // What the HUD shows: the action points, the vitality and the gold, read live from CostManager
        public class PlayDataEvent
        {
            /// <summary>
            /// Asami unless changed. The summary toggle and bubble calls look up this character.
            /// </summary>
            public CharacterID MainCharacterID = CharacterID.Asami;
            public readonly DayEventData CurrentDayEventData = new();
        }

        public class DayEventData
        {
            /// <summary>
            /// Read live from CostManager on every call, so the texts show the amount at the moment
            /// they are drawn.
            /// </summary>
            public int CurrentActionPointAmount => Costs.GetHaveAmount(CostID.AP);
            public int MaximumActionPointAmount => Costs.GetMaxAmount(CostID.AP);
            public int CurrentHealthPointAmount => Costs.GetHaveAmount(CostID.Vitality);
            public int MaximumHealthPointAmount => Costs.GetMaxAmount(CostID.Vitality);
            public int Gold => Costs.GetHaveAmount(CostID.Gold);

            static CostManager Costs => CostManager.Instance;
        }

        public readonly PlayDataEvent _playDataEvent = new();

        public bool _isCostObserverSubscribed;
        #endregion

        // On (sub)stage start (the play scene's start, PlayManager): the HUD follows the cost changes from then on (subscribed once)
        public void SubscribeChangeCimonUISubscribeObserverConditions(CostAmountModifyData data)
        {
            // Both StageStart and SubStageStart call this. Without the flag, every start would add
            // another set of observers, and each change would be drawn and shown more than once.
            if (_isCostObserverSubscribed)
                return;

            _isCostObserverSubscribed = true;
            Subscribe(CostID.AP, UpdateApCost);
            Subscribe(CostID.Vitality, UpdateHpCost);
            Subscribe(CostID.Gold, UpdateGoldCost);
            // Max changes are watched for AP and vitality only; gold has no max text.
            CostManager.Instance.OnCostLimitModified(CostID.AP).Subscribe(new Observer<CostAmountModifyData> { _name = nameof(CommonUIManager), _action = UpdateMaxApCost });
            CostManager.Instance.OnCostLimitModified(CostID.Vitality).Subscribe(new Observer<CostAmountModifyData> { _name = nameof(CommonUIManager), _action = UpdateMaxHpCost });

            void Subscribe(CostID costID, Action<CostAmountModifyData> action)
                => CostManager.Instance.OnCostAmountModified(costID).Subscribe(new Observer<CostAmountModifyData> { _name = nameof(CommonUIManager), _action = action });
        }

        // The heroine summaries show the current play data
        public void UpdateSummaryUI()
        {
            // Every heroine's summary is refreshed, not only the main character's.
            foreach (var summaryUI in _heroineSummaryUIs.Values)
                summaryUI.ApplyPlayData();
        }

        // A "+n" text that rises from the changed amount and fades out
        public void ShowChangeAmountEffect(Transform target, PlayHudCost type, string text, Color textColor, Color outlineColor)
        {
            var effect = new GameObject($"{type}Change", typeof(RectTransform));
            // false keeps its local layout under the target rather than its world position.
            effect.transform.SetParent(target, false);

            var label = effect.AddComponent<Text>();
            label.text = text;
            label.color = textColor;

            // Rises 40 units in 0.8 s, then the object is destroyed.
            effect.transform.DOLocalMoveY(40f, 0.8f).SetEase(Ease.OutCubic).OnComplete(() => Destroy(effect));
        }
    }
}
