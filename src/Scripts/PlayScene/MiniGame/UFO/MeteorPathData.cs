/*
 * Pairs a meteor path's start and end points; UFO finds paths in lists by this struct's value
 * equality.
 */
using System;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.UFO
{
    [Serializable]
    public struct MeteorPathData
    {
        public RectTransform From;
        public RectTransform To;

        public MeteorPathData(RectTransform from, RectTransform to)
        {
            From = from;
            To = to;
        }
    }
}
