/*
 * Plays a named state on the front message window's Animator and holds the command until the
 * clip's length, scaled by speed, has passed. DoCommand finds the Animator among the window's
 * children and checks that its controller owns a clip with that name. It then plays the clip from
 * the start on the chosen layer and records the end time. Wait polls IsDone on each call, so the
 * command finishes once Time.time reaches _doneTime.
 */
using System;
using UnityEngine;

namespace Utage
{
    /// <summary>
    /// メッセージウィンドウのアニメーションを再生させる
    /// </summary>
    public class AdvCustomCommandMessageWindowAnimation : AdvCustomCommand
    {
        //再生するアニメーション名
        public string _animationName;
        //再生するレイヤー
        public int _layer;
        //再生速度
        public float _speed;
        //メッセージウィンドウのAnimator
        public Animator animator;
        //再生終了時間
        public float _doneTime;

        public bool IsDone { get { return Time.time >= _doneTime; } }

        public override void DoCommand(AdvEngine engine)
        {
            //メッセージウィンドウのAnimatorを取得
            animator = engine.UiManager.CurrentMessageWindow.GetComponentInChildren<Animator>();
            // On either early return _doneTime is left as it was, and Wait stops as soon as
            // Time.time is at or past that value.
            if (null == animator || null == animator.runtimeAnimatorController)
            {
                Debug.LogError("MessageWindow Animator is not found");
                return;
            }

            //アニメーションがあるか
            AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
            if (!Array.Exists(clips, clip => clip.name == _animationName))
            {
                Debug.LogError("Animation " + _animationName + " is not found");
                return;
            }

            AnimationClip animationClip = Array.Find(clips, clip => clip.name == _animationName);
            // A speed of zero or below falls back to 1, and the end time is the clip length
            // divided by speed. For example, a 2 s clip at speed 2 ends 1 s from now.
            float speed = (0 < _speed) ? _speed : 1.0f;

            //再生
            animator.speed = speed;
            animator.Play(_animationName, _layer, 0);

            //終了時間を格納
            _doneTime = Time.time + animationClip.length / speed;
        }

        public override bool Wait(AdvEngine engine)
        {
            //終わるまで待つ
            return !IsDone;
        }
    }
}
