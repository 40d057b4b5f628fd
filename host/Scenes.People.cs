namespace Obmelia.Host
{
    // The people and parts that stand in the other areas' spots and windows, built once those are: beach, shrine, hotel,
    // lighthouse and home people and objects, the UI parts and the scenario view's parts.
    public static partial class Scenes
    {
        static partial void BuildPeopleAndParts(PlayParts parts)
        {
            BeachPeople(parts);
            ShrinePeople(parts);
            HotelPeople(parts);
            LightHousePeople(parts);
            KitchenChairs(parts);
            RabbitEvent(parts);
            UIParts(parts);
        }
    }
}
