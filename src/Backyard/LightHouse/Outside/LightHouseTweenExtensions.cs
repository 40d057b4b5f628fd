using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.LightHouse.Outside
{
    public static class LightHouseTweenExtensions
    {
        public static void KillAndClear(this Sequence sequence, bool complete = false) => sequence?.Kill(complete);

        public static Sequence _Append(this Sequence sequence, Tween tween) => sequence.Append(tween);

        // Runs also when the tween is killed before its end
        public static Sequence SetHookOnKill(this Sequence sequence, TweenCallback action) => sequence.OnKill(action);

        // Plays the sequence and returns the task the command makes of its tweens
        public static UniTask PlayAndBindReturnValueCommand(this Sequence sequence, Func<IEnumerable<Tween>, UniTask> command)
        {
            sequence.Play();
            return command(new Tween[] { sequence });
        }

        public static bool NotKilled(this Tween tween) => tween.IsActive();

        public static bool NotNull(this Tween tween) => tween != null;

        public static UniTask ToUniTask(this IEnumerable<UniTask> tasks) => UniTask.WhenAll(tasks);

        public static UniTask ToUniTask(this UniTask task) => task;

        // A direction on the ground plane (x, z) from one on the screen plane
        public static Vector3 To3DXZ(this Vector2 vector) => new(vector.x, 0f, vector.y);
    }
}
