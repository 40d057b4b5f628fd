using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // An event scene that lets the time go on: the next time slot comes when it is executed
    public class TimeSkip : MonoBehaviour
    {
        public void ExecuteEvent()
        {
            if (TimeManager.Instance != null) TimeManager.Instance.SkipTime(TimeManager.Instance.CurrentTime + 1);
        }
    }
}
