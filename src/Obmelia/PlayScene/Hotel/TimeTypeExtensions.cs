namespace Obmelia.PlayScene.Hotel
{
    public static class TimeTypeExtensions
    {
        /// <summary>
        /// Every TimeID not named below, including any added later, maps to Night.
        /// </summary>
        extension(TimeID time)
        {
            // The hotel look of a time of day: dawn and morning, daytime until evening, then night
            public TimeType type => time switch
            {
                TimeID.Dawn or TimeID.Morning => TimeType.Morning,
                TimeID.Noon or TimeID.Afternoon or TimeID.Day or TimeID.Evening => TimeType.Day,
                _ => TimeType.Night,
            };
        }
    }
}
