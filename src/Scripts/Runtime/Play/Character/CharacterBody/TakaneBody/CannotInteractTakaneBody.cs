/*
 * Adds no members; every behaviour comes from CannotInteractBodyBase.
 */
namespace Obmelia.PlayScene
{
    public class CannotInteractTakaneBody : CannotInteractBodyBase
    {
    }
}
