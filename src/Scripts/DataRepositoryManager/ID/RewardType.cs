/*
 * Names the reward kinds as plain enum values; Gold is 0, the default.
 */
namespace Obmelia.PlayScene
{
    public enum RewardType
    {
        Gold, Favor, Affection, Equipment, Materials, Seal, Seed, Strategy,
    }
}
