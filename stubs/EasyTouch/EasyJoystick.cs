// Stand-in for Easy Touch joystick (namespace HedgehogTeam.EasyJoystick): imported by the game, none of its members called.
namespace HedgehogTeam.EasyJoystick
{
    public class ETCJoystick : UnityEngine.MonoBehaviour { }
}
