/*
 * A buff that raises the heroine's maximum vitality by the value of each added source. If the
 * heroine state controller currently holds a HeroineAction, Add applies the increase directly and
 * clamps _AP to the new maximum. Otherwise Add queues an Attribute state change that carries
 * MaxVitality. Remove drops the source, caps _AP at the default maximum taken from
 * HotelWorkBuffModel and resets the maximum, or it queues a ResetMaxVitality change when no action
 * is found.
 */
using Cysharp.Threading.Tasks;
using static Obmelia.PlayScene.Heroine;
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class IncreaseMaxVitality : BuffBase
    {
        public override string Name => "IncreaseMaxVitality".ToTerm();
        
        public override bool Add(string buffer, int value)
        {
            var result = base.Add(buffer, value);
            var stateController = BuffManager.Instance.m_HeroineStateController;
            var action = stateController.GetCurrentComponent<HeroineAction>();
            if (action != null)
            {
                action.IncreaseMaxVitality(value);
                // This clamp keeps current vitality at or below the maximum. For example, _AP 120
                // against a MaxVitality of 110 becomes 110.
                if (action._AP > action.MaxVitality)
                {
                    action._AP = action.MaxVitality;
                }
            }
            else
            {
                stateController.RequestModifyState(new UniTask<bool>(true), new {MaxVitality = value}, HeroineState.Attribute);   
            }
            return result;
        }

        public override bool Remove(string buffer)
        {
            var model = BuffManager.Instance.m_DataLinkCenter.GetModelData<HotelWorkBuffModel>();
            var dcs = BuffManager.Instance.m_DailyChoiceStatusController;
            // Remove looks up the action on the daily choice status controller, whereas Add uses
            // the heroine state controller.
            var action = dcs.GetCurrentComponent<HeroineAction>();
            var result = base.Remove(buffer);
            if (action != null)
            {
                // _AP is capped before ResetMaxVitality runs. For example, _AP 130 against a
                // default of 100 becomes 100.
                if (action._AP > model._DefaultMaxVitality)
                {
                    action._AP = model._DefaultMaxVitality;
                }
                action.ResetMaxVitality();
            }
            else
            {
                var stateController = BuffManager.Instance.m_HeroineStateController;
                stateController.RequestModifyState(UniTask.Create(() =>
                {
                    if (action != null && action._AP > model._DefaultMaxVitality)
                    {
                        action._AP = model._DefaultMaxVitality;
                    }
                    return UniTask.FromResult(true);
                }), new {ResetMaxVitality = 0}, HeroineState.Attribute);
            }
            return result;
        }
    }
}
