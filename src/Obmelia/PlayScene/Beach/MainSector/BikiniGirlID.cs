namespace Obmelia.PlayScene.Beach.MainSector
{
    // The beach's bikini girls by number: Eros is always there, the swimmers come as the access level rises.
    public enum BikiniGirlID
    {
        /// <summary>
        /// In declaration order, Eros is 0 and Swim_001 is 1.
        /// </summary>
        Eros, Swim_001,
    }
}
