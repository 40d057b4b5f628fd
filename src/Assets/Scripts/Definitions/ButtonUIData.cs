using System;

namespace Obmelia.PlayScene
{
    public struct ButtonUIData
    {
        public string Name;
        public Action OnSelect;
        public Func<bool> IsAvailable;

        public ButtonUIData(string name, Action onSelect, bool isAvailable = true)
        {
            Name = name;
            OnSelect = onSelect;
            IsAvailable = () => isAvailable;
        }
    }
}
