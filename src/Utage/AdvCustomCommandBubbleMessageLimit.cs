/*
 * Scenario command that writes its limit value into the config's bubble-message ID number. It then
 * sets the stop checker from whether the BaseCore beside the engine is loading while its task
 * manager holds a task.
 */
using DG.Tweening;
using UnityEngine;

namespace Utage
{
    public partial class AdvCustomCommandBubbleMessageLimit : AdvCustomCommand
    {
        public int limit;

        public override void DoCommand(AdvEngine engine)
        {
            AdvConfig config = engine.Config;

            //今のIDを格納
            config.BubbleMessageIdTextField.Number = limit;

            BaseCore core = engine.GetComponent<BaseCore>();
            // Expects a BaseCore component on the same GameObject as the engine.
            SetStopChecker(core.IsNowLoading && core.TaskManager.IsTask);
        }

    }
}
