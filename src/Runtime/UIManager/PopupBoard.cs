using System;
using Cysharp.Threading.Tasks;

namespace Obmelia
{
    // The board of popup boxes: a new box is filled from its data, fades in (unless it replaces the shown box at once)
    // and is handed back as the player sees it
    public class PopupBoard
    {
        public interface IBoxContent<in TData>
        {
            void Fill(TData data);
        }

        public object Current { get; private set; }

        public async UniTask<TDTO> AddEmptyBoxAsync<TData, TDTO>(TData data, float fadeTime = 0.3f, bool isInstantChange = false)
            where TDTO : IBoxContent<TData>, new()
        {
            var box = new TDTO();
            box.Fill(data);
            if (!isInstantChange && fadeTime > 0f) await UniTask.Delay(TimeSpan.FromSeconds(fadeTime));
            Current = box;
            return box;
        }
    }
}
