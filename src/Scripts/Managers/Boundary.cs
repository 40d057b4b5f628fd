using UnityEngine;

namespace Obmelia
{
    // Which axis of a rect overflows the screen (Plus) or stays inside it (None)
    public enum Boundary
    {
        xNone,
        xPlus,
        yNone,
        yPlus,
    }

    public static class BoundaryExtensions
    {
        public static Boundary Boundary(this RectTransform rect)
        {
            var size = rect.rect.size;
            if (size.x > Screen.width) return Obmelia.Boundary.xPlus;
            if (size.y > Screen.height) return Obmelia.Boundary.yPlus;
            return size.x < Screen.width ? Obmelia.Boundary.xNone : Obmelia.Boundary.yNone;
        }
    }
}
