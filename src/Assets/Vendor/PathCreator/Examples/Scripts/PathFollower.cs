using UnityEngine;

namespace PathCreation.Examples {
    // Example of how to create a simple object that will travel along a path.
    public class PathFollower : MonoBehaviour {

        public PathCreator pathCreator;
        public EndOfPathInstruction endOfPathInstruction;
        public float speed = 5;
        public float distanceTravelled;

        public void Start () {
            if (pathCreator != null) {
                // Subscribed to the pathUpdated event so that we're notified if the path changes during the game
                pathCreator.pathUpdated += OnPathChanged;
            }
        }

        /// <summary>
        /// Distance only grows here. Whether values past the end loop, reverse or stop is left to
        /// endOfPathInstruction. For example, speed 5 at 60 fps adds about 0.083 per frame.
        /// </summary>
        public void Update () {
            if (pathCreator != null) {
                distanceTravelled += speed * Time.deltaTime;
                transform.position = pathCreator.path.GetPointAtDistance (distanceTravelled, endOfPathInstruction);
                transform.rotation = pathCreator.path.GetRotationAtDistance (distanceTravelled, endOfPathInstruction);
            }
        }

        // If the path changes during the game, update the distance travelled so that the follower's position on the new path
        // is as close as possible to its position on the old path
        public void OnPathChanged () {
            // When raised by the event hooked in Start, pathCreator is already set, because the
            // subscription only happens when it is not null.
            distanceTravelled = pathCreator.path.GetClosestDistanceAlongPath (transform.position);
        }
    }
}
