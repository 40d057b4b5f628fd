using UnityEngine;

namespace Obmelia
{
    // Touch input: a touch counts as mouse button 0, the Android back button as Escape
    public class SmartphoneController : IInputController
    {
        public bool IsEscapeButtonDown => InputController._isEscapeButtonEnable && UnityEngine.Input.GetKeyUp(KeyCode.Escape);

        public bool IsInput => InputController._isInputEnable && UnityEngine.Input.GetMouseButton(0);

        public void Init() { }
    }
}
