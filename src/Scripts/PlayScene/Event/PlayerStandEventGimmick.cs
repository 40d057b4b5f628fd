namespace Constants.Gimmick
{
    // The player standing up; its body shows when the scene changes
    public class PlayerStandEventGimmick : EventGimmick
    {
        public bool BodyActive;

        public void OnBodyActive() => BodyActive = true;
    }
}
