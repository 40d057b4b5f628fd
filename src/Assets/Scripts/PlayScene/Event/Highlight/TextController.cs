using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // The numbered texts of the event scenes (page and number of the line in the text table)
    public static class TextController
    {
        public static string Key(int page, int number) => $"EVENT_TEXT_{page}_{number}";

        public static void Function(int page, bool isGallery, int number) => Message.Show(new[] { Key(page, number).ToTerm() }).Forget();

        public static void FunctionInvoke(int page, bool isGallery, int number) => Function(page, isGallery, number);
    }
}
