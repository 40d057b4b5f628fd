using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class CommonUIManager
    {
        #region HUD data
        // What the HUD shows; the amounts are read live from CostManager (action points = Time, vitality = SP)
        public class PlayDataEvent
        {
            public CharacterID MainCharacterID = CharacterID.Asami;
            public readonly DayEventData CurrentDayEventData = new();
        }

        public class DayEventData
        {
            public int CurrentActionPointAmount => Have(CostID.Time);
            public int MaximumActionPointAmount => Max(CostID.Time);
            public int CurrentHealthPointAmount => Have(CostID.SP);
            public int MaximumHealthPointAmount => Max(CostID.SP);
            public int Gold => Have(CostID.Gold);

            static bool Has(CostID id) => CostManager.Instance != null && CostManager.Instance._concreteCosts.ContainsKey(id);
            static int Have(CostID id) => Has(id) ? CostManager.Instance.GetHaveAmount(id) : 0;
            static int Max(CostID id) => Has(id) ? CostManager.Instance.GetMaxAmount(id) : 0;
        }

        public readonly PlayDataEvent _playDataEvent = new();

        public bool _isCostObserverSubscribed;
        #endregion

        // On (sub)stage start: the HUD follows the cost changes from then on (subscribed once)
        public void SubscribeChangeCimonUISubscribeObserverConditions(CostAmountModifyData data)
        {
            if (_isCostObserverSubscribed || CostManager.Instance == null)
                return;

            _isCostObserverSubscribed = true;
            Subscribe(CostID.Time, UpdateApCost);
            Subscribe(CostID.SP, UpdateHpCost);
            Subscribe(CostID.Gold, UpdateGoldCost);

            void Subscribe(CostID costID, Action<CostAmountModifyData> action)
                => CostManager.Instance.OnCostAmountModified(costID).Subscribe(new Observer<CostAmountModifyData> { _name = nameof(CommonUIManager), _action = action });
        }

        // The heroine summaries show the current play data
        public void UpdateSummaryUI()
        {
            foreach (var summaryUI in _heroineSummaryUIs.Values)
                summaryUI.ApplyPlayData();
        }

        // A "+n" text that rises from the changed amount and fades out
        public void ShowChangeAmountEffect(Transform target, PlayHudCost type, string text, Color textColor, Color outlineColor)
        {
            var effect = new GameObject($"{type}Change", typeof(RectTransform));
            effect.transform.SetParent(target, false);

            var label = effect.AddComponent<Text>();
            label.text = text;
            label.color = textColor;

            effect.transform.DOLocalMoveY(40f, 0.8f).SetEase(Ease.OutCubic).OnComplete(() => Destroy(effect));
        }
    }
}
