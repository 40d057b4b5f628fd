/*
 * Holds a fish body's size, width and length in public fields and routes each property write
 * through an abstract Set method, so every subclass decides how the value reaches the scene
 * object. The other abstract members cover wiggle speed, wiggle angle, smoothness and a segment
 * reset, and RefreshTimely is an empty hook that subclasses may override.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    public abstract partial class FishBody : MonoBehaviour, IFishBody, IInitializable, ITimelyRefresh
    {
        public float _width;
        public float _size;
        public float _length;

        public abstract void Init();

        public virtual float Size
        {
            get

            {
                return _size;
            }
            set
            {
                // The field is stored before SetSize runs, so a subclass that rebuilds scale from
                // the fields reads the new value.
                _size = value;
                SetSize(value);
            }
        }
        public virtual float Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
                SetWidth(value);
            }
        }
        public virtual float Length
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
                SetLength(value);
            }
        }

        public abstract void SetSize(float size);
        public abstract void SetWidth(float width);

        public abstract void SetLength(float length);
        public abstract void SetWiggleSpeed(float speed);

        public abstract void SetWiggleAngle(float angle);

        public abstract void SetSmoothness(float smoothness);

        public abstract void ResetSegmentPosition();

        public virtual void RefreshTimely()
        {
        }
    }
}
