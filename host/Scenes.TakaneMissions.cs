namespace Obmelia.Host
{
    // Takane's missions (MissionManager keeps them by ID) and the Bait4/Bedding1/HealthyBody skills (the skill tree lists them):
    // they use the objects the other builders made, so nothing is added here.
    public static partial class Scenes
    {
        static partial void BuildTakaneMissions(PlayParts parts) { }
    }
}
