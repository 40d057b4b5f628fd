/*
 * Shakes a RectTransform's anchored position whenever the SkeletonAnimation on the same object
 * fires the named Spine event. Start subscribes Vibrate to the AnimationState's Event. Vibrate
 * ignores other events, kills any shake in progress and starts a new one. The event's float value
 * sets the duration, its int value scales _vibrationDirection to give the strength, and
 * _vibrationPower, cut down to an int, is DOTween's vibrato. For example, float 0.5 and int 3 with
 * direction (10, 0) shake for 0.5 s with strength (30, 0).
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using Event = Spine.Event;

namespace Utage
{
    public class AdvSpineAnimationVibrate : MonoBehaviour
    {
        //アニメーションから操作するイベント名
        [SpineEvent("", "", true)]
        [SerializeField]
        public string _eventName = default;
        //振動させるRectTransform
        [SerializeField]
        public RectTransform _vibrateRectTransform = default;
        //振動の強さ
        [SerializeField]
        public Vector2 _vibrationDirection = default;
        //振動のパワー
        [SerializeField]
        public float _vibrationPower = default;

        /// <summary>
        /// Filled by Start from this GameObject.
        /// </summary>
        public SkeletonAnimation skeletonAnimation;
        public SkeletonAnimation SkeletonAnimation => skeletonAnimation;

        //スパインのイベント
        public Spine.EventData _vibrateEvent = default;
        //DOTweenのシーケンス
        public Sequence _pistonVibrationSequence = default;


        public void Start()
        {
            skeletonAnimation = GetComponent<SkeletonAnimation>();
            // Without a SkeletonAnimation here no listener is added, so the component never shakes
            // anything.
            if (null != skeletonAnimation)
            {
                //振動イベントのリスナー登録
                skeletonAnimation.AnimationState.Event += Vibrate;
            }
        }

        /// <summary>
        /// 振動イベントのリスナー
        /// </summary>
        public void Vibrate(TrackEntry a, Event e)
        {
            //イベント情報を呼ぶ
            _vibrateEvent = e.Data;

            //名前一致してなかったら処理終了 色々条件分岐いれたかったら 条件 int x = e.Int; とかまで取得して条件を通す
            if (_vibrateEvent.Name != _eventName) return;
            //振動させるオブジェクトが無かったら処理終了
            if (_vibrateRectTransform == null) return;
            //すでに再生中ならTweenを殺します
            _pistonVibrationSequence?.Kill();

            //DOTweenのShakeAnchorPos関数を使って振動させます
            _pistonVibrationSequence = DOTween.Sequence()
                // シーケンスを小分けにできる
                .Append(
                    DOTween.Sequence()
                    .SetAs(_vibrateRectTransform.DOShakeAnchorPos(_vibrateEvent.Float, _vibrationDirection * _vibrateEvent.Int, (int)_vibrationPower))
                );

            //終わったときの処理
            _pistonVibrationSequence.OnComplete(() =>
            {
                // On completion the finished sequence is killed; the next event's ?.Kill then acts
                // on a tween DOTween has already killed.
                Done();
            });
        }

        /// <summary>
        /// 終わったときに必要な処理
        /// </summary>
        public void Done()
        {
            //Tweenを殺す
            _pistonVibrationSequence.Kill();
        }
    }

}
