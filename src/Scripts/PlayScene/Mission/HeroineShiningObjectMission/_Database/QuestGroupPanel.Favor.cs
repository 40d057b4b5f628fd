using System;

namespace Obmelia.PlayScene.UI
{
    public partial class QuestGroupPanel
    {
        // The favour a heroine mission last gained, and the heroine whose next quest the panel samples
        public int ObtainedFavor;
        public CharacterID SampleCharacter;

        public void ObtainFavor(CharacterID characterID, int favor, Action onEnd)
        {
            ObtainedFavor = favor;
            CommonUIManager.Instance?.ShowNotice($"{characterID.GetCharacterName()} +{favor}");
            onEnd?.Invoke();
        }

        public void UpdateQuestSample(CharacterID characterID) => SampleCharacter = characterID;
    }
}
