using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // The last gallery event seen: the gallery asks whether to go on to the ending
    public static class GalleryEnding
    {
        public const string AskKey = "GALLERY_ASK_JUMP_TO_ENDING";

        extension(GalleryController)
        {
            public static UniTask AskJumpToEnding() => Message.Show(new[] { AskKey.ToTerm() });
        }
    }
}
