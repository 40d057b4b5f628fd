/*
 * Sends character talk and portraits to CommonUIManager: a talk becomes a notice prefixed with the
 * localized character name, and a portrait becomes a centred half-body image.
 */
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;

namespace Obmelia.GamePlay.Character
{
    // The characters' talk bubbles and portraits, shown through the common UI
    public class CharacterUIManager : Singleton<CharacterUIManager>
    {
        public string LastTalk;

        public void CreateTalk(CharacterID characterID, string text, float duration)
        {
            // LastTalk is stored even when no CommonUIManager exists to show the notice.
            LastTalk = text;
            CommonUIManager.Instance?.ShowNotice($"{LocalizeManager.LocalizeText($"CHARACTER_{characterID}")}: {text}", duration);
        }

        public void CreateCharacterProtrait(CharacterID characterID, EmotionID emotionID)
        {
            if (CommonUIManager.Instance == null) return;
            // Only StandardSmile maps to Basic; every other emotion shows Normal.
            CommonUIManager.Instance.ShowHalfBody(HalfBodyPosition.Center, characterID.ToString(),
                emotionID == EmotionID.StandardSmile ? HalfBodyEmotion.Basic : HalfBodyEmotion.Normal).Forget();
        }
    }
}
