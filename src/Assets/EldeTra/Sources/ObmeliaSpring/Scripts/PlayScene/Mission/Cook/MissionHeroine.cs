namespace Obmelia.PlayScene.Mission.Deliver
{
    // The heroine a story mission is played with (her favour from the save)
    public class MissionHeroine
    {
        // The heroine of the house the story missions cook and walk with
        public const CharacterID HouseHeroine = CharacterID.Asami;

        public readonly CharacterID CharacterID;

        public MissionHeroine(CharacterID characterID) => CharacterID = characterID;

        public int CurFavor => DataRepositoryManager.Instance.GetCharacterData(CharacterID)?.Favor ?? 0;
    }
}
