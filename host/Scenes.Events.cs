using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia.Host
{
    // Asami's clam chowder and borrow money scenes joined to the event driver (EventManager finds them under its
    // Events object), and Asami's sleep event (Scenes.EventsSleep.cs).
    public static partial class Scenes
    {
        static partial void BuildEvents(PlayParts parts)
        {
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            if (events == null) return;
            SceneEvent<AsamiClamChowderStart>(events.EventParent, EventID.Mission_Asami_Clam_Chowder_Start);
            SceneEvent<AsamiClamChowderEnd>(events.EventParent, EventID.Mission_Asami_Clam_Chowder_End);
            var borrow = SceneEvent<AsamiBorrowMoneyStart>(events.EventParent, EventID.Mission_Asami_Borrow_Money_Start);
            borrow._headUpAsami = Go(borrow.transform, "HeadUpAsami");   // the two figures its Play switches
            borrow._turnHeadAsami = Hidden(borrow.transform, "TurnHeadAsami");
            SceneEvent<AsamiBorrowMoneyEnd>(events.EventParent, EventID.Mission_Asami_Borrow_Money_End);
            BuildSleepEvent(parts);
        }

        static partial void BuildSleepEvent(PlayParts parts);
    }
}
