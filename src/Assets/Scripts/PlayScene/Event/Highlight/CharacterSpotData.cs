namespace Obmelia.PlayScene.Event
{
    // Where a character waits in the story, and with whom
    public class CharacterSpotData
    {
        public readonly CharacterID BackupCharacterID;
        public readonly SpotID BackupSpotID;

        public CharacterSpotData(CharacterID BackupCharacterID, SpotID BackupSpotID)
        {
            this.BackupCharacterID = BackupCharacterID;
            this.BackupSpotID = BackupSpotID;
        }
    }
}
