// Stand-in for QuickSave (namespace CI.QuickSave): imported by the game, none of its members called.
namespace CI.QuickSave
{
    public class QuickSaveSettings { }
}
