/*
 * Acts as the static front for input queries. Init picks a device-specific IInputController,
 * initializes it and opens the input and Escape gates, and the query members forward to that
 * controller. The flags held here are read by the controllers themselves, so changing them affects
 * every query. Init must run before any query, because _inputController is null until then.
 */
using System;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia
{
    /// <summary>
    /// UIでの入力処理をするやつ
    /// 全部このクラスからキー情報を取得する
    /// </summary>
    public static class InputController
    {
        /// <summary>
        /// 初期化したかどうか
        /// </summary>
        public static bool _isInit;

        /// <summary>
        /// Escキーの入力判定が可能かどうか
        /// </summary>
        public static bool _isEscapeButtonEnable;

        /// <summary>
        /// 入力可能かどうか
        /// </summary>
        public static bool _isInputEnable;

        /// <summary>
        /// ステート変更可能かどうか
        /// </summary>
        public static bool _isStateChangeable;

        /// <summary>
        /// PCかコンローラーか
        /// </summary>
        public static IInputController _inputController;

        /// <summary>
        /// Escキーが押されたか
        /// </summary>
        public static bool IsEscapeButtonDown
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _inputController.IsEscapeButtonDown;
        }

        /// <summary>
        /// キーボードが押されているか
        /// </summary>
        public static bool IsInput
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _inputController.IsInput;
        }
        
        // Was the button bound to the id pressed this frame
        public static bool IsButtonDown(InputButtonID id) => _inputController.IsButtonDown(id);

        /// <summary>
        /// 初期化
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Init()
        {
            // The non-short-circuit | evaluates both checks. Either mobile platform selects the
            // smartphone controller; everything else uses the shared keyboard and mouse singleton.
            if (DeviceDetector.IsIOS| DeviceDetector.IsAndroid)
            {
                _inputController = new SmartphoneController();
            }
            else
            {
                _inputController = KeyboardMouseController.Instance;
            }
            
            _inputController.Init();

            _isInit = true;
            // _isStateChangeable is left unchanged here; only SetStateChangeable changes it.
            _isInputEnable = true;
            _isEscapeButtonEnable = true;
        }

        /// <summary>
        /// Escキー入力判定可能かを設定
        /// </summary>
        /// <remarks>同時押しを防ぐ対策</remarks>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async void SetEscapeButtonState(bool isEnable)
        {
            // 1fずれてキーが押されるため、1f遅らせる
            await UniTask.Yield();
            // The flag changes one frame after the call, so a key press in the current frame is
            // still judged by the old value. Because the method is async void, the caller cannot
            // await it.
            _isEscapeButtonEnable = isEnable;
        }

        /// <summary>
        /// キーボード入力
        /// </summary>
        /// <remarks>同時押しを防ぐ対策</remarks>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async void SetInputState(bool isEnable)
        {
            // 1fずれてキーが押されるため、1f遅らせる
            await UniTask.Yield();
            // Uses the same one-frame delay as SetEscapeButtonState.
            _isInputEnable = isEnable;
        }

        /// <summary>
        /// ステート変更可能かを設定
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void SetStateChangeable(bool isChangeable)
        {
            _isStateChangeable = isChangeable;
        }
    }
}
