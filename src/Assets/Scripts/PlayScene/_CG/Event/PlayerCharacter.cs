namespace Obmelia.GameSystem
{
    // The player's figure of the app UI: which way it faces and whether it stands
    public class PlayerCharacter
    {
        public DirectionType Facing = DirectionType.Right;
        public bool IsStanding;

        public void StandUp(DirectionType direction)
        {
            IsStanding = true;
            Facing = direction;
        }

        public float Speed;

        public void EndMove(DirectionType direction) => Facing = direction;

        public void DashMove(DirectionType direction, float speed, bool run)
        {
            Facing = direction;
            Speed = run ? speed * 2f : speed;
        }

        public void RunIdle() => Speed = 0f;
    }
}
