/*
 * Turns raw left-button polling into drag begin and end notifications. DragOperation must be
 * called every frame. The first frame the button is held records the press position, and a held
 * button that moves more than DragThreshold pixels from it starts one drag. The release frame ends
 * the drag. The _canDrag delegate gates all of this; Init installs a delegate that always allows
 * dragging, and reading CanDrag before any delegate is set throws NullReferenceException.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Obmelia
{
    /// <summary>
    /// ドラッグ管理クラス
    /// </summary>
    public static class DragManager
    {
        /// <summary>
        /// ドラッグとみなす適応ピクセル
        /// </summary>
        public const float DragThreshold = 10;

        /// <summary>
        /// マウスボタンが押されているかの判定
        /// </summary>
        public static bool _isMouseButtonDown;

        /// <summary>
        /// マウスボタンが押されたときのマウスの座標
        /// </summary>
        public static Vector2 _mouseDownPosition;

        /// <summary>
        /// ドラッグ開始時の処理
        /// </summary>
        public static readonly Observable _onBeginDrag = new();

        /// <summary>
        /// ドラッグ終了時の処理
        /// </summary>
        public static readonly Observable _onEndDrag = new();

        /// <summary>
        /// ドラッグ可能の際、trueを返してください
        /// </summary>
        public static Func<bool> _canDrag;

        /// <summary>
        /// ドラッグできるかの判定
        /// </summary>
        public static bool CanDrag
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _canDrag();
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set => _canDrag = () => value;
        }

        /// <summary>
        /// ドラッグ可能かを取得するためのFuncを設定
        /// </summary>
        public static Func<bool> CanDragFunc
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set => _canDrag = value;
        }

        /// <summary>
        /// ドラッグ中かの判定
        /// </summary>
        public static bool _isDragging;

        /// <summary>
        /// ドラッグ中かの判定
        /// </summary>
        public static bool IsDragging
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _isDragging;
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set => _isDragging = value;
        }

        /// <summary>
        /// ドラッグ開始時のイベント
        /// </summary>
        public static IObservable OnBeginDrag
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _onBeginDrag;
        }

        /// <summary>
        /// ドラッグ終了時のイベント
        /// </summary>
        public static IObservable OnEndDrag
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _onEndDrag;
        }
        
        /// <summary>
        /// 初期化
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Init()
        {
            CanDragFunc = () => true;
        }

        /// <summary>
        /// ドラッグと認識するための処理
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void DragOperation()
        {
            // When dragging is not allowed, the method returns before reading or changing any
            // state.
            if (!CanDrag) return;
            
            // マウスボタンが押されているかどうか
            if (_isMouseButtonDown)
            {
                // マウスボタンが押され続けているか
                if (Input.GetMouseButton(0))
                {
                    // マウスボタンが押されたポジションとの距離を比較
                    if (DragThreshold < Vector2.Distance(_mouseDownPosition, Input.mousePosition))
                    {
                        // This check keeps StartDrag from running again on every later frame of
                        // the same drag.
                        if (IsDragging == false)
                            // ドラッグ開始
                            StartDrag();
                    }
                }
                // ドラッグ終了
                else if (Input.GetMouseButtonUp(0))
                {
                    // GetMouseButtonUp is true only in the release frame, so this is where the
                    // press state is cleared. A press that never passed the threshold ends here
                    // without calling EndDrag.
                    _isMouseButtonDown = false;
                    if (IsDragging)
                    {
                        EndDrag();
                    }
                }
            }
            // マウスボタンをいままで押していない=押した瞬間か
            else if (Input.GetMouseButton(0))
            {
                // Reached on the first frame the button reads as held; this position becomes the
                // origin for the threshold test.
                _isMouseButtonDown = true;
                _mouseDownPosition = Input.mousePosition;
            }
        }

        /// <summary>
        /// ドラッグ開始
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void StartDrag()
        {
            // This call runs while IsDragging is still false. EndDrag likewise calls _onEndDrag
            // before clearing the flag.
            _onBeginDrag.OnError();
            IsDragging = true;
        }

        /// <summary>
        /// ドラッグ終了
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void EndDrag()
        {
            _onEndDrag.OnError();
            IsDragging = false;
        }
    }
}
