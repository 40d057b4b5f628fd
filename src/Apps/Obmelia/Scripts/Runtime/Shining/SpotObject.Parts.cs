namespace Obmelia.PlayScene
{
    public partial class SpotObject
    {
        // Puts the object in the state of the current time (its timely parts refreshed).
        public virtual void Init() => RefreshTimely();

        public void RefreshTimely()
        {
            foreach (var refresh in GetComponentsInChildren<ITimelyRefresh>(true))
                if (!ReferenceEquals(refresh, this)) refresh.RefreshTimely();
        }
    }
}

namespace Obmelia.PlayScene
{
    public abstract partial class Sector
    {
        // Readies the sector's state table (kept per state ID).
        public virtual void Init() => _sectorState ??= new();
    }
}
