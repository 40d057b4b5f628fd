namespace SH.Constant
{
    // The sectors of the living area spot
    public static class LivingAreaSectorID
    {
        public const int Entrance = 0;
        public const int SastaOnBlanket = 1;
    }
}
