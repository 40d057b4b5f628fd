// Stand-in for the UniTask-to-DOTween bridge the game calls (AsTween): a sequence step that lasts until its task has ended.
using Cysharp.Threading.Tasks;

namespace DG.Tweening
{
    public static class UniTaskTweenExtensions
    {
        public static Tween AsTween(this UniTask task) => DOTween.Add(new TaskTween(task));
    }

    // Lasts at most MaxWait seconds; once the task has ended its sequences jump to the step's end
    sealed class TaskTween : Tween
    {
        const float MaxWait = 3600f;
        bool _done;

        internal TaskTween(UniTask task)
        {
            duration = MaxWait;
            var awaiter = task.GetAwaiter();
            if (awaiter.IsCompleted) _done = true;
            else awaiter.OnCompleted(() => _done = true);
        }

        internal override void Startup() { }

        internal override void Render(float from, float to, bool fire, bool back)
        {
            if (!_done || back || to >= duration) return;
            float skip = duration - to;
            for (var p = parent; p != null; p = p.parent) p.local += skip;
            if (parent == null) local += skip;
        }
    }
}
