// Stand-in for I2 Localization (namespace I2.Loc): imported by the game, none of its members called.
namespace I2.Loc
{
    public static class ScriptLocalization { }
}
