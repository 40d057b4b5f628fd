namespace Obmelia.PlayScene.Shrine
{
    public abstract partial class ShrineSector : IInitializable
    {
        // Whether the player is in this sector (entered) or not.
        public Backyard.ShrineState State { get; set; }

        // The shrine's controller (on the shrine spot), made there on first use.
        public Score.ShrineController ShrineController => _shrine == null ? null
            : _shrine.TryGetComponent(out Score.ShrineController controller) ? controller : _shrine.gameObject.AddComponent<Score.ShrineController>();

        // Readied when it first wakes (Shrine.Init shows its sectors once for this; the backyard wakes when first entered):
        // the sector joins the shrine it stands in and refreshes with it (Shrine.Show, MoveSector); the backyard builds its walk-in sequence.
        public void Awake() => Init();

        public override void Init()
        {
            base.Init();
            // Looks for the Shrine among inactive parents too, so a hidden sector still finds it;
            // the lines below need _shrine.
            Init(GetComponentInParent<Shrine>(true), _sectorID);
            // Only sectors that refresh with the time join the shrine's refresh list.
            if (this is ITimelyRefresh refresh) _shrine.TimelyRefreshes.Add(refresh);
            // The backyard builds its sequence only after it has joined its shrine.
            if (this is Backyard.ShrineBackyard backyard) backyard.BuildSequence();
        }
    }
}
