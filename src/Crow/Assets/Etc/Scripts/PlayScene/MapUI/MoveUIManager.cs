using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    // Windows opened on top of the scene, in opening order; moving away first closes the last one.
    public class MoveUIManager : Singleton<MoveUIManager>
    {
        public readonly List<ClosableUI> _openStack = new();

        public static bool Exists => _instance != null;

        public void Init() => _openStack.RemoveAll(ui => ui == null || !ui.IsOpened);

        public void Push(ClosableUI ui)
        {
            _openStack.Remove(ui);
            _openStack.Add(ui);
        }

        public void CloseUILastOpenStack()
        {
            Init();
            if (_openStack.Count == 0) return;
            var last = _openStack[^1];
            _openStack.RemoveAt(_openStack.Count - 1);
            last.CloseUI().Forget();
        }

        // True when nothing was open; otherwise closes the last window and returns false.
        public bool IsNotCloseAnyOpenUI()
        {
            Init();
            if (_openStack.Count == 0) return true;
            CloseUILastOpenStack();
            return false;
        }
    }
}
