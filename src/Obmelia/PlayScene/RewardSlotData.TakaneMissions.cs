namespace Obmelia.PlayScene
{
    public partial struct RewardSlotData
    {
        // A non-item reward (e.g. a letter) named by its key: the slot shows its localized text
        public string RewardID
        {
            get => AmountText;
            // Stores the localized text, so the getter returns the translation, not the key that
            // was set.
            set => AmountText = LocalizeManager.LocalizeText(value);
        }
    }
}
