// Stand-in for Doozy UI Manager signals (namespace Doozy.Runtime.Signals): imported by the game, none of its members called.
namespace Doozy.Runtime.Signals
{
    public class SignalStream { }
}
