namespace Score
{
    // Shrine-wide settings: whether the move points between sectors are shown.
    public class ShrineManager : Singleton<ShrineManager>
    {
        public bool MovePointsVisible { get; set; } = true;
    }
}
