namespace PelleTec.Data.SaveAndLoad
{
    // The name a save is kept under, shared by the slot and the mission that made it
    public class SyncSaveName
    {
        public readonly string Name;
        public SyncSaveName(string name) => Name = name;
        public override string ToString() => Name;
    }
}
