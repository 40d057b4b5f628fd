namespace MPack
{
    // What a resident of Mio's home wears (its Spine slot and attachment share the name); Size counts them
    public enum EquipID
    {
        None, Ribbon, Hat, Size,
    }
}
