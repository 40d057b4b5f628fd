/*
 * Keyboard and mouse implementation of the input interfaces, shared through a lazily created
 * singleton. Init fills _inputKeyCodes from PlayerPrefs, reading one int per button name with a
 * default key for each. ChangeInputSetting edits that map in memory, and ApplyInputSetting writes
 * it back under the same names. The query members look bindings up in the map and honour the flags
 * on InputController. keyCodes lists the keys that IsInputSettingButton and InputValue recognise;
 * keys not in it are never reported by those two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;

namespace Obmelia
{
    /// <summary>
    /// キーボードとマウスの入力クラス
    /// </summary>
    public class KeyboardMouseController : IInputController, IInputButtonChangeable
    {
        /// <summary>
        /// インスタンス
        /// </summary>
        public static KeyboardMouseController _instance;

        /// <summary>
        /// 入力可能なキーコード
        /// </summary>
        public static readonly KeyCode[] keyCodes =
        {
            KeyCode.Alpha0,
            KeyCode.Alpha1,
            KeyCode.Alpha2,
            KeyCode.Alpha3,
            KeyCode.Alpha4,
            KeyCode.Alpha5,
            KeyCode.Alpha6,
            KeyCode.Alpha7,
            KeyCode.Alpha8,
            KeyCode.Alpha9,
            KeyCode.A,
            KeyCode.B,
            KeyCode.C,
            KeyCode.D,
            KeyCode.E,
            KeyCode.F,
            KeyCode.G,
            KeyCode.H,
            KeyCode.I,
            KeyCode.J,
            KeyCode.K,
            KeyCode.L,
            KeyCode.M,
            KeyCode.N,
            KeyCode.O,
            KeyCode.P,
            KeyCode.Q,
            KeyCode.R,
            KeyCode.S,
            KeyCode.T,
            KeyCode.U,
            KeyCode.V,
            KeyCode.W,
            KeyCode.X,
            KeyCode.Y,
            KeyCode.Z,
            KeyCode.Keypad0,
            KeyCode.Keypad1,
            KeyCode.Keypad2,
            KeyCode.Keypad3,
            KeyCode.Keypad4,
            KeyCode.Keypad5,
            KeyCode.Keypad6,
            KeyCode.Keypad7,
            KeyCode.Keypad8,
            KeyCode.Keypad9,
            KeyCode.KeypadPeriod,
            KeyCode.KeypadDivide,
            KeyCode.KeypadMultiply,
            KeyCode.KeypadMinus,
            KeyCode.KeypadPlus,
            KeyCode.KeypadEnter,
            KeyCode.KeypadEquals, 
            KeyCode.Return,
            KeyCode.Ampersand,
            KeyCode.Caret,
            KeyCode.Comma,
            KeyCode.Semicolon,
            KeyCode.Colon,
            KeyCode.At,
            KeyCode.LeftBracket,
            KeyCode.RightBracket,
            KeyCode.Exclaim,
            KeyCode.Backslash,
            KeyCode.Slash,
            KeyCode.Period,
            KeyCode.Quote,
            KeyCode.Equals,
            KeyCode.Plus,
            KeyCode.Hash,
            KeyCode.Dollar,
            KeyCode.Space,
            KeyCode.Insert,
            KeyCode.Home,
            KeyCode.End,
            KeyCode.PageUp,
            KeyCode.PageDown,
            KeyCode.LeftControl,
            KeyCode.LeftShift,
            KeyCode.RightControl,
            KeyCode.RightShift,
            KeyCode.RightArrow,
            KeyCode.UpArrow,
            KeyCode.LeftArrow,
            KeyCode.DownArrow,
            KeyCode.System,
            KeyCode.Tab,
        };
        
        /// <summary>
        /// キー設定
        /// </summary>
        public Dictionary<InputButtonID, KeyCode> _inputKeyCodes;

        /// <summary>
        /// インスタンス
        /// </summary>
        public static KeyboardMouseController Instance
        {
            // Creates the instance on first access. Its _inputKeyCodes stays null until Init runs,
            // so every binding lookup below needs Init first.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _instance ??= new KeyboardMouseController();
        }

        /// <summary>
        /// Escキーが押された判定
        /// </summary>
        public bool IsEscapeButtonDown
        {
            // Fires when the bound key is released, not when it is pressed, and only while
            // InputController allows Escape. The indexer needs an Esc entry, which Init provides.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => InputController._isEscapeButtonEnable && Input.GetKeyUp(_inputKeyCodes[InputButtonID.Esc]);
        }

        /// <summary>
        /// スキップボタンの判定
        /// コントローラーもスキップできるようにしている
        /// </summary>
        public bool IsScenarioSkipButton => InputController._isStateChangeable && (Input.GetMouseButton(0) || Input.GetKey(KeyCode.JoystickButton7));

        /// <summary>
        /// キーなどが入力された際の判定
        /// </summary>
        public bool IsInput => InputController._isInputEnable && Input.anyKey;

        // The key bound to the button was pressed this frame
        public bool IsButtonDown(InputButtonID id) => InputController._isInputEnable && Input.GetKeyDown(_inputKeyCodes[id]);
        
        /// <summary>
        /// ボタン設定変更
        /// </summary>
        public bool IsInputSettingButton
        {
            // True when a mouse button went down, or any listed key went down or up, during this
            // frame. Unlike the other queries it ignores InputController's flags.
            get
            {
                // マウス
                if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
                    return true;
                
                // キーボード
                foreach (var stepKeyCode in keyCodes)
                {
                    if (Input.GetKeyDown(stepKeyCode)) return true;
                    // Counting the release as well means a key let go in this frame is also
                    // detected.
                    if (Input.GetKeyUp(stepKeyCode)) return true;
                }

                return false;
            }
        }

        /// <summary>
        /// 入力されているキーボードの取得
        /// </summary>
        /// <returns>キーコードを数値で変換したもの</returns>
        public int InputValue
        {
            // Returns the first held input in a fixed order: left, right and middle mouse, then
            // the order of keyCodes. Holding A and Space returns (int)KeyCode.A. With nothing held
            // it returns 0, the value of KeyCode.None.
            get
            {
                // マウス
                if (Input.GetMouseButton(0)) return (int) KeyCode.Mouse0;
                if (Input.GetMouseButton(1)) return (int) KeyCode.Mouse1;
                if (Input.GetMouseButton(2)) return (int) KeyCode.Mouse2;
                
                // キーボード
                foreach (var stepKeyCode in keyCodes)
                {
                    if (Input.GetKey(stepKeyCode)) return (int) stepKeyCode;
                }

                return default;
            }
        }

        /// <summary>
        /// 現在のボタン設定取得
        /// </summary>
        public Dictionary<InputButtonID, string> CurrentInputButtonSettings => _inputKeyCodes.ToDictionary(
            keyValuePair => keyValuePair.Key, keyValuePair => keyValuePair.Value.ToString());

        /// <summary>
        /// 初期化
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Init()
        {
            // キーのデフォルト値を設定
            _inputKeyCodes = new Dictionary<InputButtonID, KeyCode>
            {
                { InputButtonID.Up, (KeyCode) PlayerPrefs.GetInt("Up", (int) KeyCode.W) },
                { InputButtonID.Left, (KeyCode) PlayerPrefs.GetInt("Left", (int) KeyCode.A) },
                { InputButtonID.Down, (KeyCode) PlayerPrefs.GetInt("Down", (int) KeyCode.S) },
                { InputButtonID.Right, (KeyCode) PlayerPrefs.GetInt("Right", (int) KeyCode.D) },
                { InputButtonID.Esc, (KeyCode) PlayerPrefs.GetInt("Esc", (int) KeyCode.Escape) },
                { InputButtonID.Confirm, (KeyCode) PlayerPrefs.GetInt("Confirm", (int) KeyCode.Return) },
                { InputButtonID.Back, (KeyCode) PlayerPrefs.GetInt("Back", (int) KeyCode.Backspace) },
            };
        }

        /// <summary>
        /// 入力設定の適応
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ApplyInputSetting()
        {
            foreach (var keyValuePair in _inputKeyCodes)
            {
                // None is skipped, so it never gets a PlayerPrefs entry.
                if (keyValuePair.Key == InputButtonID.None) continue;

                // The PlayerPrefs key is the enum name, such as Up, which matches the names Init
                // reads.
                PlayerPrefs.SetInt(keyValuePair.Key.ToString(), (int) keyValuePair.Value);
            }

            // PlayerPrefs.Save writes the values to disk now rather than waiting for application
            // quit.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 入力キーの値を変更
        /// </summary>
        /// <param name="inputButtonType">キーの名称</param>
        /// <param name="value">キーコードに対応する数字</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool ChangeInputSetting(InputButtonID inputButtonType, int value)
        {
            // 同様のキー設定がされていないことを確認
            if (_inputKeyCodes.Any(keyValuePair => keyValuePair.Key != inputButtonType && (int) keyValuePair.Value == value)) return false;

            // Reached only when no other button already uses this key. With Up on W, binding Left
            // to W returns false, while binding Up to W again succeeds.
            _inputKeyCodes[inputButtonType] = (KeyCode) value;
            return true;
        }
    }
}
