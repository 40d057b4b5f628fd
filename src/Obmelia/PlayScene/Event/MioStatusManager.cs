namespace Obmelia.PlayScene.Event
{
    // Mio's favour: a raise is kept in her character data and capped at her limit; it answers what was really added
    public class MioStatusManager
    {
        public const int FavorMax = 999;
        public static readonly MioStatusManager Instance = new();

        public int IncreaseFavor(int value)
        {
            var mio = DataRepositoryManager.Instance.GetCharacterData(CharacterID.Mio);
            if (mio == null) return 0;
            int before = mio.Affection;
            // Capped at FavorMax with no lower bound. At 998 plus 3 it stores 999 and returns 1; a
            // negative value returns a negative gain.
            mio.Affection = System.Math.Min(FavorMax, before + value);
            DataRepositoryManager.Instance.UpdateCharacterData(mio);
            return mio.Affection - before;
        }
    }
}
