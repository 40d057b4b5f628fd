using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Date;

namespace Obmelia.PlayScene
{
    public partial class DateManager : IPlayDataApply
    {
        // Asks the player whether to go on the date; a yes plays it and completes it.
        // False when it can't be played now or the gold for it is short (the reason is shown instead), or the player says no.
        public async UniTask<bool> AskDate(DateID dateID)
        {
            var ui = DateSceneUI.Instance;
            var date = _monoBehaviourDates[dateID];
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
