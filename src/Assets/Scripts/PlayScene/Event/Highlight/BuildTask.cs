using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // A task finished by a callback: the starter hands the callback on, the task ends with the result it is given
    public class BuildTask<T>
    {
        public bool IsDone { get; private set; }
        public T Result { get; private set; }

        public void SetResult(T result)
        {
            Result = result;
            IsDone = true;
        }

        public static async UniTask<T> Event(Action<BuildTask<T>> start)
        {
            var task = new BuildTask<T>();
            start(task);
            await UniTask.WaitUntil(() => task.IsDone);
            return task.Result;
        }
    }
}
