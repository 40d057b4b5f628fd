using System.Collections.Generic;
using Obmelia;

namespace Sinari.UI
{
    // The icons shown over a figure, by whom they are meant for (e.g. "waits for the player", "wants to talk")
    public class StatusIcon
    {
        public readonly Dictionary<CharacterID, List<SinariEnums.IconType>> Icons = new();

        public void Set(CharacterID target, SinariEnums.IconType icon)
        {
            if (!Icons.TryGetValue(target, out var icons)) Icons[target] = icons = new();
            if (!icons.Contains(icon)) icons.Add(icon);
        }

        // Takes the icons away; with keepLast the newest one stays
        public void Clear(CharacterID target, bool keepLast)
        {
            if (!Icons.TryGetValue(target, out var icons)) return;
            if (keepLast && icons.Count > 0) icons.RemoveRange(0, icons.Count - 1);
            else icons.Clear();
        }
    }
}
