namespace Obmelia.PlayScene
{
    // What the heroine is doing as the Sinari stories count it: the sector she stays in (Asami: 6 is the kitchen table)
    public partial class Character
    {
        public int AsamiBehavior => Sector;
    }
}
