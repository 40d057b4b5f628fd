namespace Obmelia.PlayScene
{
    // Kept apart from the treasure types so the sparkles build without them
    public partial struct ShiningObjectStateData
    {
        public bool Reserve
        {
            // Reserve is another name for IsReserved, and both read and write the same value.
            get => IsReserved;
            set => IsReserved = value;
        }
    }

    public abstract partial class ShiningObjectBase
    {
        // The sector appears: the sparkle can be found again
        public void ExitUnactive() => Interactable = true;

        // The sector goes away: the sparkle can't be clicked meanwhile
        public void ExitActive() => Interactable = false;
    }
}
