// Stand-in for Path Creator (namespace PathCreation): paths as polylines through their anchor points, measured and sampled by distance.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathCreation
{
    public enum PathSpace { xyz, xy, xz }
    public enum EndOfPathInstruction { Loop, Reverse, Stop }

    public class BezierPath
    {
        public List<Vector3> Anchors { get; } = new();
        public bool IsClosed { get; set; }
        public PathSpace Space { get; set; }

        public BezierPath(Vector3 centre, bool isClosed = false, PathSpace space = PathSpace.xyz)
            : this(new[] { centre + Vector3.left * 2f, centre + Vector3.right * 2f }, isClosed, space) { }

        public BezierPath(IEnumerable<Vector3> points, bool isClosed = false, PathSpace space = PathSpace.xyz)
        {
            foreach (var p in points) Anchors.Add(space == PathSpace.xy ? new Vector3(p.x, p.y, 0) : space == PathSpace.xz ? new Vector3(p.x, 0, p.z) : p);
            IsClosed = isClosed;
            Space = space;
        }

        public BezierPath(IEnumerable<Transform> transforms, bool isClosed = false, PathSpace space = PathSpace.xyz)
            : this(transforms.Select(t => t.position), isClosed, space) { }
    }

    public class VertexPath
    {
        readonly Vector3[] _points;
        readonly float[] _distances;
        public bool isClosedLoop { get; }
        public float length { get; }

        /// <summary>
        /// The points are the anchors joined by straight segments, whereas the library's VertexPath
        /// samples the Bezier curve between anchors, so lengths and positions differ on curved
        /// paths.
        /// </summary>
        public VertexPath(BezierPath path)
        {
            var pts = new List<Vector3>(path.Anchors);
            if (path.IsClosed && pts.Count > 1) pts.Add(pts[0]);
            if (pts.Count == 0) pts.Add(Vector3.zero);
            _points = pts.ToArray();
            _distances = new float[_points.Length];
            for (int i = 1; i < _points.Length; i++) _distances[i] = _distances[i - 1] + Vector3.Distance(_points[i - 1], _points[i]);
            length = _distances[^1];
            isClosedLoop = path.IsClosed;
        }

        public Vector3 GetPointAtDistance(float dst, EndOfPathInstruction end = EndOfPathInstruction.Loop)
        {
            Locate(dst, end, out int i, out float t);
            return Vector3.Lerp(_points[i], _points[Math.Min(i + 1, _points.Length - 1)], t);
        }

        public Vector3 GetDirectionAtDistance(float dst, EndOfPathInstruction end = EndOfPathInstruction.Loop)
        {
            Locate(dst, end, out int i, out _);
            if (_points.Length < 2) return Vector3.forward;
            i = Math.Min(i, _points.Length - 2);
            return (_points[i + 1] - _points[i]).normalized;
        }

        /// <summary>
        /// The up axis here is always world up, while the library's VertexPath builds this rotation
        /// from the path's stored normal as well as its direction.
        /// </summary>
        public Quaternion GetRotationAtDistance(float dst, EndOfPathInstruction end = EndOfPathInstruction.Loop) =>
            Quaternion.LookRotation(GetDirectionAtDistance(dst, end));

        public float GetClosestDistanceAlongPath(Vector3 p)
        {
            float best = float.MaxValue, bestDst = 0;
            for (int i = 0; i + 1 < _points.Length; i++)
            {
                var a = _points[i]; var ab = _points[i + 1] - a;
                float len = ab.magnitude;
                float t = len > 0 ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / (len * len)) : 0;
                float d = Vector3.Distance(p, a + ab * t);
                if (d < best) { best = d; bestDst = _distances[i] + len * t; }
            }
            return bestDst;
        }

        // Segment index and fraction for a distance, after applying the end-of-path rule.
        void Locate(float dst, EndOfPathInstruction end, out int index, out float t)
        {
            index = 0; t = 0;
            if (length <= 0f) return;
            dst = end switch
            {
                EndOfPathInstruction.Loop => ((dst % length) + length) % length,
                EndOfPathInstruction.Reverse => Mathf.PingPong(dst, length),
                _ => Mathf.Clamp(dst, 0, length)
            };
            while (index < _points.Length - 2 && _distances[index + 1] < dst) index++;
            float seg = _distances[index + 1] - _distances[index];
            t = seg > 0 ? (dst - _distances[index]) / seg : 0;
        }
    }

    public class PathCreator : MonoBehaviour
    {
        public event Action pathUpdated;
        BezierPath _bezierPath;
        VertexPath _path;

        // Without a set path: the default two-anchor path around the object (like the editor's new path).
        public BezierPath bezierPath
        {
            get => _bezierPath ??= new BezierPath(transform.position);
            set { _bezierPath = value; _path = null; pathUpdated?.Invoke(); }
        }

        public VertexPath path => _path ??= new VertexPath(bezierPath);
    }
}
