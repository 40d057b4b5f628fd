/*
 * An async void method that only waits until MainAreaManager.Scene stops being this object, then
 * ends.
 */
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Hotel.BossRoom.HotelBoss
{
    public partial class HotelBoss
    {
        public async void OutputAsyncUniTaskVoid()
        {
            await UniTask.WaitUntil(() => MainAreaManager.Scene != this);
        }
    }
}
