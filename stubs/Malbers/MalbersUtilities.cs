// Stand-in for Malbers Animations utilities (namespace MalbersAnimations.Utilities): imported by the game, none of its members called.
namespace MalbersAnimations.Utilities
{
    public class MaterialChanger : UnityEngine.MonoBehaviour { }
}
