using UnityEngine;

namespace Score
{
    // The set point the player character stands at in the current sector (none when it walks freely).
    public class SetPointsManager : Singleton<SetPointsManager>
    {
        public Transform CurrentSetPoint { get; private set; }
        public int ExitCount { get; private set; }

        public void Enter(Transform setPoint) => CurrentSetPoint = setPoint;

        // Leaves the set point; reExit also counts when the point was left already.
        public void Exit(bool reExit = false)
        {
            if (CurrentSetPoint == null && !reExit) return;
            CurrentSetPoint = null;
            ExitCount++;
        }
    }
}
