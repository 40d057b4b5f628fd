// Stand-in for Game Data Editor (namespace GameDataEditor): imported by the game, none of its members called.
namespace GameDataEditor
{
    public static class GDEDataManager { }
}
