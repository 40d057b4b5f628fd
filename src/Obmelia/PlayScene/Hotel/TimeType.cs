namespace Obmelia.PlayScene.Hotel
{
    // The hotel's three looks of the day
    public enum TimeType
    {
        /// <summary>
        /// TimeTypeExtensions maps every TimeID onto one of these.
        /// </summary>
        Morning, Day, Night,
    }
}
