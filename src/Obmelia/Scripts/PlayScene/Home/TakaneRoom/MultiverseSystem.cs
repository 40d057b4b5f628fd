/*
 * Keeps one Multiverse for each PlayManager instance. When PlayManager.Instance differs from the
 * stored owner, the next read builds a fresh Multiverse, and the earlier timeline state is
 * dropped.
 */
namespace Obmelia.PlayScene.Home
{
    // The home's multiverse, kept for one play scene.
    public static class MultiverseSystem
    {
        static Multiverse _multiverse;
        static PlayManager _owner;

        public static Multiverse CurrentMultiverse
        {
            get
            {
                if (_multiverse == null || _owner != PlayManager.Instance) (_multiverse, _owner) = (new Multiverse(), PlayManager.Instance);
                return _multiverse;
            }
        }

        /// <summary>
        /// Each read goes through CurrentMultiverse, so it can also trigger that rebuild.
        /// </summary>
        public static PastTimeline PastTimeline => CurrentMultiverse.TryGetTimeline<PastTimeline>(out var t) ? t : null;
        public static PresentTimeline PresentTimeline => CurrentMultiverse.TryGetTimeline<PresentTimeline>(out var t) ? t : null;
        public static FutureTimeline FutureTimeline => CurrentMultiverse.TryGetTimeline<FutureTimeline>(out var t) ? t : null;
    }
}
