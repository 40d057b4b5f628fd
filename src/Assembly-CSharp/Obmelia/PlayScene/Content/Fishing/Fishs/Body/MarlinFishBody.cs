/*
 * Animates a marlin body as a trailing chain of LineRenderer points and then bends that chain with
 * the wiggle. After the usual follow pass, Update rotates the points around the head about the
 * world Y axis by growing angles. It then pushes the points to the line a second time and places
 * the head at a chosen point plus an offset. Init allocates the arrays and must run before Update.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    public class MarlinFishBody : FishBody
    {
        #region SerializeVariables

        [SerializeField] public LineRenderer _lineRenderer;
        [SerializeField] public Transform _head;

        [Space]
        [SerializeField] public int _segmentCount;
        [SerializeField] public float _defaultSize;
        [SerializeField] public float _defaultWidth;
        [SerializeField] public float _defaultLength;
        [SerializeField] public float _defaultSmoothness;

        [Space]
        [SerializeField] public Transform _wiggleDir;
        [SerializeField] public float _defaultWiggleSpeed;
        [SerializeField] public float _defaultWiggleAngle;

        [Space]
        [SerializeField] public float _headOffset;
        /// <summary>
        /// This is the index of the line point the head is placed at each frame, and it must lie
        /// between 0 and _segmentCount - 1.
        /// </summary>
        [SerializeField] public int _headSegment;

        #endregion SerializeVariables

        #region Variables

        public Vector3[] _segmentPositions;

        public Vector3[] _segmentVelocities;

        public float _wiggleSpeed;
        public float _wiggleAngle;
        public float _smoothness;
        public float _segmentLength;

        #endregion Variables

        public override void Init()
        {
            _segmentPositions = new Vector3[_segmentCount];
            _segmentVelocities = new Vector3[_segmentCount];
            _lineRenderer.positionCount = _segmentCount;

            UpdateBodyStatus();

            _segmentPositions[0] = _head.position;
            for (int i = 1; i < _segmentCount; i++)
            {
                _segmentPositions[i] = _segmentPositions[i - 1] + _head.right * -_segmentLength;
            }
            _lineRenderer.SetPositions(_segmentPositions);
        }

        public void UpdateBodyStatus()
        {
            _width = _defaultWidth;
            _size = _defaultSize;
            _length = _defaultLength;
            // Spacing is the default length over the count, so 4 over 8 segments gives 0.5.
            _segmentLength = _defaultLength / _segmentCount;
            _smoothness = _defaultSmoothness;
            _wiggleSpeed = _defaultWiggleSpeed;
            _wiggleAngle = _defaultWiggleAngle;
        }

        public override void SetSize(float size) =>
            transform.localScale = new Vector3(_length, size, _width);

        public override void SetWidth(float width) =>
            transform.localScale = new Vector3(_length, _size, width);

        public override void SetLength(float length) =>
            transform.localScale = new Vector3(length, _size, _width);

        public override void SetWiggleSpeed(float speed) => _wiggleSpeed = speed;

        public override void SetWiggleAngle(float angle) => _wiggleAngle = angle;

        public override void SetSmoothness(float smoothness) => _smoothness = smoothness;

        public override void ResetSegmentPosition() => Init();

        public void Update()
        {
            //鱼头位置
            _segmentPositions[0] = _head.position;
            for (int i = 1; i < _segmentCount; i++)
            {
                // Easing runs first, so the bend below acts on this frame's trailing positions.
                _segmentPositions[i] = Vector3.SmoothDamp(
                    _segmentPositions[i],
                    _segmentPositions[i - 1] + _head.right.normalized * -_segmentLength,
                    ref _segmentVelocities[i],
                    _smoothness
                );
            }
            _lineRenderer.SetPositions(_segmentPositions);

            //偏移角度
            var angle = _wiggleAngle * Mathf.Sin(Time.time * _wiggleSpeed);
            _wiggleDir.localRotation = Quaternion.Euler(angle, angle, angle);

            //多节摆动
            float segmentAngle = angle / _defaultLength * _defaultSmoothness;
            // The bend per step is the swing angle times the default smoothness, divided by the
            // default length. Angle 10, length 2 and smoothness 0.5 give 2.5 degrees, so point 0
            // turns 2.5 degrees, point 1 turns 5 and so on around the head. The last point is
            // never turned, and the turned positions stay in the array as the starting point for
            // next frame's easing.
            for (int i = 1; i < _segmentCount; i++)
            {
                Vector3 currentRotation = new Vector3(0, segmentAngle * i, 0);
                _segmentPositions[i - 1] = _head.position + Quaternion.Euler(currentRotation) * (_segmentPositions[i - 1] - _head.position);
            }
            // The head then moves to point _headSegment, shifted _headOffset along its own right
            // axis.
            _lineRenderer.SetPositions(_segmentPositions);

            //鱼头偏移
            _head.position = _lineRenderer.GetPosition(_headSegment) + (_head.right * _headOffset);
        }
    }
}
