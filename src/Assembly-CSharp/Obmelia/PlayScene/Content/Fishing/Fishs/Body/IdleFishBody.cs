/*
 * A static body with no segments or wiggle: only size and length take effect, each as a uniform
 * scale, and the other setters do nothing.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    public class IdleFishBody : FishBody
    {
        #region SerializeVariables
        [SerializeField] public float _defaultSize;
        #endregion SerializeVariables

        public override void Init()
        { }

        public void UpdateBodyStatus()
        {
            // This goes through the Size property, so _size is stored and the scale applied. Init
            // does not call it.
            Size = _defaultSize;
        }

        public override void SetSize(float size) => transform.localScale = Vector3.one * size;

        public override void SetWidth(float width) { }

        public override void SetLength(float length) => transform.localScale = Vector3.one * length;

        public override void SetWiggleSpeed(float speed) { }

        public override void SetWiggleAngle(float angle) { }

        public override void SetSmoothness(float smoothness) { }

        public override void ResetSegmentPosition() { }
    }
}
