using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Date;

namespace Obmelia.PlayScene
{
    public partial class DateManager : IPlayDataApply
    {
        // A heroine clicked while she wants a date (CharacterManager's date flag, rolled daily) and her body can be set one
        // (CharacterBodyBase.CanSetDate) asks for it instead of talking. True: the click was hers; the flag is cleared once
        // the date was played. Of her dates she asks for the one she has been on least (no first-commit line chooses).
        public async UniTask<bool> AskDate(CharacterID characterID)
        {
            Dictionary<CharacterID, CharacterDTO> characters = PlayManager.PlayData.HeroineData.Characters;
            if (CharacterManager.Instance.SetCharacterDataAction(characterID, ref characters) != CharacterManager.SetCharacterSpecialAction.Date
                || !CharacterManager.Instance._characters[characterID].CharacterBody.CanSetDate)
                return false;
            DateID dateID = System.Enum.GetValues<DateID>().Where(id => id > DateID.DateStart && (characters[characterID].DateID & id) == id)
                .OrderBy(id => DataRepositoryManager.Instance.GetDateData(id).DoCount).First();
            if (await AskDate(dateID))
                CharacterManager.Instance.UnsetDate(characterID, DateID.DateStart | dateID);
            return true;
        }

        // Asks the player whether to go on the date; a yes plays it and completes it.
        // False when it can't be played now or the gold for it is short (the reason is shown instead), or the player says no.
        public async UniTask<bool> AskDate(DateID dateID)
        {
            var ui = DateSceneUI.Instance;
            var date = _monoBehaviourDates[dateID];
            // the scene's own dates join the Valentine dates of Init under their own ID when first asked
            if (_dates.TryAdd(dateID, date)) date.Init(dateID);
            bool enoughGold = CostManager.Instance.CanUseCost(CostID.Gold, date.NeedGold);
            if (!CanPlay(dateID) || !enoughGold)
            {
                await ui.Say(date.DateCharacter.ToString(), enoughGold ? CannotPlayReason(dateID) : LocalizeManager.LocalizeText("DATE_NOT_ENOUGH_GOLD"));
                PlayDateScene.EndCharacterDate();
                return false;
            }
            if (!await ui.Ask(AskDateMessage(dateID)))
                return false;
            await PlayDate(dateID);
            return await CompleteDate(dateID);
        }
    }
}
