using System;

namespace Obmelia
{
    // Edges of a background, in world units.
    [Serializable]
    public struct BoundaryPos
    {
        public float left;
        public float right;
        public float top;
        public float bottom;
    }
}
