using System;

namespace Obmelia.PlayScene.MiniGame
{
    // The view of a tutorial mini-game: aims at the object, frames the board for setting, zooms out, closes the chart
    public static class MiniGameCamera
    {
        public enum ViewID { Normal, Aimed, Setting, FlowChartClosed }

        public static ViewID View { get; private set; } = ViewID.Normal;
        public static bool IsZoomedIn { get; private set; }

        public static void FindAimedSpot(Action onAimed) => Move(ViewID.Aimed, true, onAimed);

        public static void SettingView(Action onSet) => Move(ViewID.Setting, true, onSet);

        /// <summary>
        /// Zooming out leaves View unchanged.
        /// </summary>
        public static void ZoomOut() => IsZoomedIn = false;

        public static void CloseFlowChartView(Action onClosed) => Move(ViewID.FlowChartClosed, false, onClosed);

        /// <summary>
        /// The state is set before the callback runs, and the callback runs at once, so onDone
        /// already sees the new View and zoom.
        /// </summary>
        static void Move(ViewID view, bool zoomIn, Action onDone)
        {
            View = view;
            IsZoomedIn = zoomIn;
            onDone?.Invoke();
        }
    }
}
