namespace Obmelia.PlayScene
{
    // The wish events read and raise the levels of the table
    public partial class Character
    {
        public static CharacterDataTable CharacterDataTable { get; } = new();
    }
}
