/*
 * Builds the beach screen, then fills in the first-beach-visit story event's stage when that event
 * can be made.
 */
using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia.Host
{
    // The first-beach-visit cutscene: its stage (the beach with the CG room and the Chikusei prop) and the beach's screen
    public static partial class Scenes
    {
        static partial void BuildFirstBeachEnter(PlayParts parts)
        {
            var ui = Add<BeachUI>(parts.Canvas, "BeachUI");
            // The two child names come from the BeachUI.ViewType member names, so renaming those
            // members renames these objects.
            Hidden(ui.transform, BeachUI.ViewType.Default.ToString());
            Hidden(ui.transform, BeachUI.ViewType.Update.ToString());

            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            var enter = events != null ? StoryEvent<FirstBeachEnter>(events.EventParent, EventID.FIRST_BEACH_ENTER) : null;
            // Without an EventManager, or when StoryEvent returns null, the method stops here, and
            // the BeachUI above is kept either way.
            if (enter == null) return;
            enter._eventBeach = Hidden(enter.transform, "Beach");
            var stage = enter._eventBeach.AddComponent<BeachController>();
            stage.DEAD004_CGroom = Go(enter._eventBeach.transform, "DEAD004_CGroom");
            stage.Chikusei = Add<CommonObject>(enter._eventBeach.transform, "Chikusei").gameObject;
            enter._timelyRefreshes = new GameObject[0];
        }
    }
}
