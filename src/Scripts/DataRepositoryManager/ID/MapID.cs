/*
 * Names map entries as plain enum values, with Max as the last member.
 */
namespace Obmelia
{
    public enum MapID
    {
        Player, Home, Farm, Shrine, Aquarium, BrightField, Canal, HowlingCave,
        HowlingWell, MineralCave, Yoshiko, Name, Max,
    }
}
