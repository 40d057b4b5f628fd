using System;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // A spot object's bubble: where it floats above the object and the text it says
    public class BubbleData
    {
        public Vector3 BubbleOffset;
        public Func<string> Message;
    }
}
