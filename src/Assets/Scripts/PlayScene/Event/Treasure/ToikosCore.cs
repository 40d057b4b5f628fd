using Cysharp.Threading.Tasks;

namespace GPM.Perspective.View.Category
{
    // The fade's gear (the loading wheel over the black screen): vanished for a scene change
    public static class ToikosCore
    {
        public static class TotalController
        {
            public static class Fade
            {
                public static class GearManager
                {
                    public static bool IsVanished { get; private set; }
                    public static UniTask CallVanish(bool vanish) { IsVanished = vanish; return UniTask.CompletedTask; }
                }
            }
        }
    }
}
