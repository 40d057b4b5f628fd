namespace Obmelia
{
    // The day runs Morning..Night (TimeManager stops at Max); the values after Max are tags of other clocks.
    public enum TimeID
    {
        None, Morning, Noon, Afternoon, Evening, Night, Max, UNDEFINED,
        Dawn, Day, LateNight, NIGHT, NightTime, BeforeSleep, MapEnter, Past,
        Present, Future, Spring, Winter, SpringTime, SummerTime, AutumnTime, AM6_12,
        AM12_22, PM15_21, PM21_23, DateWeekendNightI, DateWeekendNightII, AsamiRoom_AsamiBed__Morning, AsamiRoom_AsamiBed__Afternoon, AsamiRoom_AsamiBed__Evening,
        AsamiRoom_Laptop__Morning, AsamiRoom_Laptop__Afternoon, AsamiRoom_Laptop__Evening,
    }
}
