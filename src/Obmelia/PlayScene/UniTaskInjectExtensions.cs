using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// The task is handed on, not awaited here: whether and when it completes is left to the
    /// function.
    /// </summary>
    public static class UniTaskInjectExtensions
    {
        // Runs a function that is handed the task and the data it needs (e.g. to wait for a state, then for the task)
        public static UniTask Inject<T>(this UniTask task, T data, Func<UniTask, T, UniTask> InjectFunction) => InjectFunction(task, data);
    }
}
