namespace Obmelia.PlayScene
{
    public partial class Heroine
    {
        // The animator parameter a heroine's talk sets (a story's forced talk command names it)
        public static string GetTalkAnimatorParameter(CharacterID characterID) => $"Talk{characterID}";
    }
}
