namespace Obmelia.PlayScene.Event
{
    // The event camera: shakes and returns through the play scene's camera
    public class ControllableCamera2D
    {
        /// <summary>
        /// Calls go through the play scene's CameraController and do nothing when it is missing.
        /// </summary>
        public static readonly ControllableCamera2D Instance = new();

        /// <summary>
        /// Only the duration and strength reach the camera.
        /// </summary>
        public void StartCameraShake(float duration, int vibrato, float strength, int randomness) => CameraController.Instance?.TimedShake(duration, strength);

        /// <summary>
        /// Turns horizontal and vertical follow back on. Both calls are skipped when no controller
        /// exists.
        /// </summary>
        public void ConfirmCameraTargetPos()
        {
            CameraController.Instance?.SetFollowHorizontal();
            CameraController.Instance?.SetFollowVertical();
        }
    }
}
