using System.Linq;
using Obmelia.PlayScene.CommonUI;

namespace Obmelia.PlayScene
{
    // The heroine page of the play scene: the portrait page shows the heroine info window for one heroine
    public class HeroinePortraitPage
    {
        public CharacterID CurrentCharacterID { get; private set; } = CharacterID.None;

        public void OpenUI(CharacterID characterID)
        {
            CurrentCharacterID = characterID;
            UIManager.Find<HeroineInfoUI>().ShowUI();
        }
    }

    public class HeroinePageSet
    {
        public HeroinePortraitPage PortraitPage { get; } = new();
    }

    public class HeroineSceneComponent
    {
        public HeroinePageSet HeroinePage { get; } = new();
    }

    // The favour each heroine requires (her favour limit) as the summaries read it; the leading heroine's sets the scale of the favour bars
    public partial class HeroineSheet
    {
        public class Master
        {
            // the heroine with the most favour (None while no heroine has any)
            public CharacterID GetLastLevelCharacter() =>
                CharacterData.Heroines.Where(id => Favor(id) > 0).OrderByDescending(Favor).DefaultIfEmpty(CharacterID.None).First();
        }

        public Master MasterData { get; } = new();

        public int GetFavorRequire(CharacterID characterID) => characterID == CharacterID.None ? 1 : CharacterManager.Instance.FavorLimit(characterID);

        static int Favor(CharacterID characterID) => PlayManager.PlayData.HeroineData.Characters.LookUp(characterID)?.Favor ?? 0;
    }

    public class PlaySheets
    {
        public HeroineSheet HeroineSheet { get; } = new();
    }

    // What the heroine summaries ask of GameManager (its own members, when it has them, come first)
    public static class GameManagerHeroineExtensions
    {
        static readonly HeroineSceneComponent s_scene = new();
        static readonly PlaySheets s_play = new();

        extension(GameManager)
        {
            public static HeroineSceneComponent CurrentSceneComponent => s_scene;
            public static PlaySheets PlayData => s_play;
        }
    }
}
