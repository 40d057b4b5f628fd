using System;

namespace Obmelia.PlayScene.Event
{
    // The event spot's highlight: what a click on the marker does
    public class Highlight_EventSpot
    {
        public Action _action;
    }
}
