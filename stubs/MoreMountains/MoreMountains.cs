// Stand-in for More Mountains Feel / Tools (namespaces MoreMountains.Feedbacks, MoreMountains.Tools): imported by the game, none of their members called.
namespace MoreMountains.Feedbacks
{
    public class MMF_Player : UnityEngine.MonoBehaviour { }
}

namespace MoreMountains.Tools
{
    public static class MMDebug { }
}
