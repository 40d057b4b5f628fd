using UnityEngine;

namespace PathCreation.Examples {
    [RequireComponent (typeof (PathCreator))]
    public class GeneratePathExample : MonoBehaviour {

        public bool closedLoop = true;
        public Transform[] waypoints;

        // Use this for initialization
        public void Start () {

            // Without waypoints nothing is generated, and the path already on the PathCreator
            // stays as it is.
            if (waypoints != null) {
                // Create a new bezier path from the waypoints.
                BezierPath bezierPath = new BezierPath (waypoints, closedLoop, PathSpace.xyz);
                GetComponent<PathCreator> ().bezierPath = bezierPath;
            }
        }
    }
}
