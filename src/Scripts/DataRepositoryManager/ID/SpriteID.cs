/*
 * Names sprites as plain enum values; Hotel_HuMist is 0, the default.
 */
namespace Obmelia.PlayScene
{
    public enum SpriteID
    {
        Hotel_HuMist, RESULTFISH_1, RESULTFISH_2, RESULTFISH_3,
    }
}
