/*
 * Names three data entries as plain enum values; Julia is 0.
 */
namespace Obmelia.PlayScene
{
    public enum DataID
    {
        Julia, Julia_003, Beach_034,
    }
}
