using UnityEngine;

namespace Obmelia
{
    // Touch input: a touch counts as mouse button 0, the Android back button as Escape
    public class SmartphoneController : IInputController
    {
        public bool IsEscapeButtonDown => InputController._isEscapeButtonEnable && UnityEngine.Input.GetKeyUp(KeyCode.Escape);

        public bool IsInput => InputController._isInputEnable && UnityEngine.Input.GetMouseButton(0);

        // A tap is a click; only the back button is a button
        public bool IsButtonDown(InputButtonID id) => id == InputButtonID.Esc && IsEscapeButtonDown;

        public void Init() { }
    }
}
