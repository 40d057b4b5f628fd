/*
 * Names half-body portrait emotions; Normal is value 0, the default.
 */
namespace Obmelia.PlayScene
{
    public enum HalfBodyEmotion
    {
        Normal, Basic,
    }
}
