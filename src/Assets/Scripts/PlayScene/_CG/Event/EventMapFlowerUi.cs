using System.Collections.Generic;

namespace Obmelia.GameSystem
{
    // The flowers of the map's event layer: the effects played on it and whether its images were put behind the map
    public class EventMapFlowerUi
    {
        public readonly List<int> PlayedEffects = new();
        public bool IsBehind;

        public void PlayEffect(int index) => PlayedEffects.Add(index);

        public void RearrangeHierarchyToAppearBehind() => IsBehind = true;
    }
}
