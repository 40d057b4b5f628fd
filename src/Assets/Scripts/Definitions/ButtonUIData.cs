/*
 * Describes one button by its label, selection action and availability delegate; the other two
 * constructors both route through the first.
 */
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
            // Wraps the flag in a lambda, so IsAvailable always returns the value given at
            // construction.
            IsAvailable = () => isAvailable;
        }

        public ButtonUIData(int id, int sector, string name) : this(name, () => SpotManager.Instance?.MoveSector(sector)) { }

        public ButtonUIData(string name, UnityEngine.Sprite icon, Action onSelect, bool isAvailable, string cannotReason) : this(name, onSelect, isAvailable) { }
    }
}
