namespace Obmelia.PlayScene.Buff
{
    // The heroine the vitality buffs act on (Takane, who keeps house with the player) and the models they read
    public partial class BuffManager
    {
        public readonly DataLinkCenter m_DataLinkCenter = new();

        public HeroineStateController m_HeroineStateController => new(CharacterManager.Instance._characters[CharacterID.Takane]);
        public HeroineStateController m_DailyChoiceStatusController => m_HeroineStateController;
    }
}
