/*
 * Room frame that can hang in one time at a time and pairs a normal view with an empty
 * placeholder. CurrentFrame against the current timeline's frame ID decides whether the frame is
 * in use, which drives Interactable and Show. RefreshTimely shows the frame when the timeline
 * matching CurrentFrame has reached its Stage5 status and hides it otherwise. It runs again
 * whenever a minigame completion message arrives.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using MessagePipe;
using System;
using UnityEngine;
using Cysharp.Threading.Tasks.CompilerServices;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public partial class Frame : SpotObject, IInitializable, ISubscriber, ITimelyRefresh
    {
        [SerializeField] public NormalFrame _normalFrame;
        [SerializeField] public EmptyFrame _emptyFrame;

        /// <summary>
        /// 置くことが出来るかどうか
        /// </summary>
        public bool CanHang
        {
            get
            {
                // Past uses TryGetStage and discards the status, while Present and Future use
                // HasStage; in every case hanging needs that time's Stage5 status.
                return MultiverseSystem.CurrentMultiverse.CurrentTime switch
                {
                    TimeID.Past => MultiverseSystem.PastTimeline.TryGetStage<PastStage5Status>(out var pastStage5Status),
                    TimeID.Present => MultiverseSystem.PresentTimeline.HasStage<PresentStage5Status>(),
                    TimeID.Future => MultiverseSystem.FutureTimeline.HasStage<FutureStage5Status>(),
                    _ => false
                };
            }
        }

        /// <summary>
        /// フレームを機能的に使用している状態かどうか
        /// </summary>
        public bool IsUsingBed
        {
            get
            {
                return CurrentFrame == MultiverseSystem.CurrentMultiverse.CurrentTimeline.TimeID.ToFrameID();
            }
        }

        public override bool Interactable
        {
            // Interactable reads as the inverse of IsUsingBed. The setter stores nothing and only
            // toggles the normal view and the empty frame's flag, so assigning it does not change
            // what the getter returns.
            get => CurrentFrame != MultiverseSystem.CurrentMultiverse.CurrentTimeline.TimeID.ToFrameID();
            set
            {
                if (value == false) { /// 全く操作不可
                    _normalFrame.Hide();
                    _emptyFrame.Interactable = false;
                }
                else
                {
                    _normalFrame.Show();
                    _emptyFrame.Interactable = true;
                }
            }
        }

        public void Init()
        {
            // Gives the empty frame its owner; without this its click handler has no frame to
            // read.
            _emptyFrame.Init(this);
        }

        public void SubscribeObserver()
        {
            GlobalMessagePipe.GetSubscriber<MiniGameID>().Subscribe(OnCompleteMinigame);
        }

        /// <summary>
        /// 無効な時に表示される空のフレームを有効化するメソッド
        /// </summary>
        public override void Show()
        {
            // Show can return without doing anything, so when RefreshTimely picks Show the object
            // keeps whatever active state it had.
            if (!CanHang || IsUsingBed) return;

            base.Show();
            _emptyFrame.Show();
        }
        public override void Hide() => base.Hide();
        public void RefreshTimely()
        {
            // For example, CurrentFrame Past with the past timeline holding PastStage5Status calls
            // Show. FrameID.None always falls through to Hide.
            if (CurrentFrame == FrameID.Past && MultiverseSystem.PastTimeline.HasStage<PastStage5Status>())
            {
                Show();
                return;
            }
            else if (CurrentFrame == FrameID.Present && MultiverseSystem.PresentTimeline.HasStage<PresentStage5Status>())
            {
                Show();
                return;
            }
            else if (CurrentFrame == FrameID.Future && MultiverseSystem.FutureTimeline.HasStage<FutureStage5Status>())
            {
                Show();
                return;
            }
            else
            {
                Hide();
            }
        }

        public void OnCompleteMinigame(MiniGameID miniGameID)
        {
            RefreshTimely();
        }
    }
}
