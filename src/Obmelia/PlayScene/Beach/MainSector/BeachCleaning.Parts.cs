namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BeachCleaning
    {
        // The beach sector hands its ID: the cleaning belongs to the beach it lies in
        public void Init(SectorID sectorID) => Init(GetComponentInParent<Beach>(true));

        public void Show() => gameObject.SetActive(true);

        // The old man takes over the rest: today's cleaning counts as done
        public void FinishBeachCleaning()
        {
            // Each setter saves on its own, so this saves twice.
            CleanCount = MaxCleanCount;
            TodayCleaned = true;
            foreach (var showObject in _cleanCompleteShowObjects)
                if (showObject != null) showObject.SetActive(false);
            // Observers hear this as they do after a normal clean.
            _onDoCleaning.OnNext(null);
        }
    }
}
