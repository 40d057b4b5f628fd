/*
 * Concrete Takane body that adds nothing to the abstract TakaneBody behaviour.
 */
namespace Obmelia.PlayScene
{
    public class NormalTakaneBody : TakaneBody
    {
    }
}
