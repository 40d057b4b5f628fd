namespace Obmelia
{
    // Flags: a heroine can hold several dates at once (CharacterManager uses |= and &= ~).
    [System.Flags]
    public enum DateID
    {
        None = 0, DateStart = 1 << 0, MioPasta = 1 << 1, TakaneMart = 1 << 2, Arian = 1 << 3,
        AsamiCafe = 1 << 4, AsamiRestaurant = 1 << 5, MioBookStore = 1 << 6, MioGallery = 1 << 7, TakaneBeachWalk = 1 << 8, TakaneTheater = 1 << 9,
    }
}
