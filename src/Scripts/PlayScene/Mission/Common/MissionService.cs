namespace PelleTec.Data
{
    // The services missions use
    public static class MissionService
    {
        public static readonly CollectableController CollectableController = new();
    }
}
