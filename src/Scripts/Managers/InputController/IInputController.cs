using System.Collections.Generic;

namespace Obmelia
{
    // Input source used by InputController (keyboard/mouse or smartphone)
    public interface IInputController
    {
        bool IsEscapeButtonDown { get; }
        bool IsInput { get; }
        bool IsButtonDown(InputButtonID id);

        void Init();
    }

    // An input source whose buttons the player can rebind
    public interface IInputButtonChangeable
    {
        Dictionary<InputButtonID, string> CurrentInputButtonSettings { get; }

        bool ChangeInputSetting(InputButtonID inputButtonType, int value);
        void ApplyInputSetting();
    }
}
