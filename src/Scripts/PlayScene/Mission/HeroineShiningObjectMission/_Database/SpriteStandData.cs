/*
 * Carries what a heroine event shows; each Override setter writes one field and returns the same
 * object, so calls chain after EventUtil.SetSpriteStandData.
 */
namespace Obmelia.PlayScene.UI
{
    public class SpriteStandData
    {
        public float FadeSeconds;
        public bool Keep;
        public string SpriteStand, CharacterName, Dialogue;

        public SpriteStandData OverrideSpriteStand(string spriteStand) { SpriteStand = spriteStand; return this; }
        public SpriteStandData OverrideCharacterName(string characterName) { CharacterName = characterName; return this; }
        public SpriteStandData OverrideDialogueData1(string dialogue) { Dialogue = dialogue; return this; }
    }
}
