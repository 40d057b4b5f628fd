// Stand-in for UnityEngine.Input: key/mouse state set by the host, rolled over at the end of each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32, Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36,
        Percent = 37, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftCurlyBracket = 123, Pipe = 124, RightCurlyBracket = 125, Tilde = 126, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, LeftCommand = 310, LeftWindows = 311, RightWindows = 312, System = 317,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_held = new(), s_down = new(), s_up = new(), s_releaseNext = new();
        static readonly Dictionary<string, float> s_axes = new();
        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta { get; private set; }
        public static bool mousePresent => true;
        public static bool touchSupported => false;
        public static int touchCount => 0;
        public static string inputString { get; private set; } = "";
        public static bool anyKey => s_held.Count > 0;
        public static bool anyKeyDown => s_down.Count > 0;

        static Input() { FrameLoop.Ticked += EndFrame; FrameLoop.ResetHooks += Clear; }

        public static bool GetKey(KeyCode key) => s_held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
        /// <summary>
        /// An unknown key name maps to KeyCode.None here instead of throwing an ArgumentException
        /// as Unity does.
        /// </summary>
        static KeyCode Parse(string name) => Enum.TryParse<KeyCode>(name.Replace(" ", ""), true, out var k) ? k : KeyCode.None;
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static bool GetButton(string name) => GetAxisRaw(name) != 0;
        /// <summary>
        /// Only "Submit" (Return) and "Cancel" (Escape) are known here, and any other name gives
        /// false; Unity reads buttons from the Input Manager and throws for names that are not set
        /// up.
        /// </summary>
        public static bool GetButtonDown(string name) => name == "Submit" ? GetKeyDown(KeyCode.Return) : name == "Cancel" ? GetKeyDown(KeyCode.Escape) : false;
        public static bool GetButtonUp(string name) => name == "Submit" ? GetKeyUp(KeyCode.Return) : name == "Cancel" ? GetKeyUp(KeyCode.Escape) : false;

        // Axes from the keys held (Horizontal: A/D, arrows; Vertical: S/W, arrows), or a value the host set.
        public static float GetAxisRaw(string axis)
        {
            if (s_axes.TryGetValue(axis, out var v)) return v;
            return axis switch
            {
                "Horizontal" => (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0),
                "Vertical" => (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1 : 0),
                "Mouse ScrollWheel" => mouseScrollDelta.y,
                _ => 0f,
            };
        }
        /// <summary>
        /// Returns the raw value, so Unity's keyboard smoothing by sensitivity and gravity is not
        /// applied.
        /// </summary>
        public static float GetAxis(string axis) => GetAxisRaw(axis);

        // Host side
        public static void PressKey(KeyCode key) { HoldKey(key); s_releaseNext.Add(key); }
        public static void HoldKey(KeyCode key) { if (s_held.Add(key)) s_down.Add(key); if (key >= KeyCode.Space && key <= KeyCode.Z) inputString += (char)key; }
        public static void ReleaseKey(KeyCode key) { if (s_held.Remove(key)) s_up.Add(key); }
        public static void SetMouse(Vector3 position) => mousePosition = position;
        public static void ClickMouse(int button) => PressKey(KeyCode.Mouse0 + button);
        public static void SetScroll(Vector2 delta) => mouseScrollDelta = delta;
        public static void SetAxis(string axis, float value) { if (value == 0) s_axes.Remove(axis); else s_axes[axis] = value; }

        static void EndFrame()
        {
            s_down.Clear(); s_up.Clear(); inputString = ""; mouseScrollDelta = Vector2.zero;
            foreach (var k in s_releaseNext.ToArray()) { s_releaseNext.Remove(k); s_held.Remove(k); s_up.Add(k); }
        }
        static void Clear() { s_held.Clear(); s_down.Clear(); s_up.Clear(); s_releaseNext.Clear(); s_axes.Clear(); mousePosition = Vector3.zero; mouseScrollDelta = Vector2.zero; inputString = ""; }
    }
}
