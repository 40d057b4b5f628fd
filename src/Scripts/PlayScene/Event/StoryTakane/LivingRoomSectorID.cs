namespace SH.Constant
{
    // The sectors of the living room spot
    public static class LivingRoomSectorID
    {
        public const int LivingRoomSofa = 0;
    }
}
