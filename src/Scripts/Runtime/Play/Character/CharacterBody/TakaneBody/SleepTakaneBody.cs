/*
 * Takane body that takes all its blocking behaviour from SleepBodyBase.
 */
using LocalizeAsset = Obmelia.Localize.LocalizeAsset;

namespace Obmelia.PlayScene
{
    public class SleepTakaneBody : SleepBodyBase
    {
    }
}
