/*
 * Plays Takane's shrine wish. CanSet opens it once her saved favour reaches
 * StoryTakaneFavor100.NeedFavor. Init hides the event's shrine and room objects. Play fades out
 * and runs the scenario with the shrine and its effect set to show, then hides them again. Outside
 * the gallery it adds IncreaseFavor to her saved affection. It then refreshes the timely objects
 * and fades back in.
 */
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // Takane's wish: entering the shrine with her favour at its height, she makes a wish there; it raises her favour
    public partial class Takane_Wish : ISpotEnterStart<Shrine.Shrine>, IAutoStartEvent
    {
        /// <summary>
        /// Favour is read from the save data on every check, so favour gained anywhere else opens
        /// the event without any further call.
        /// </summary>
        public override bool CanSet => GameSystem.Favors.Get(CharacterID.Takane) >= StoryTakaneFavor100.NeedFavor;

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
            if (_eventShrine != null) _eventShrine.SetActive(false);
            if (_eventTakaneRoom != null) _eventTakaneRoom.SetActive(false);
        }

        public override async UniTask Play(bool isGallery)
        {
            await Fadeout(isGallery);
            _animationAction = () =>
            {
                if (_eventShrine != null) _eventShrine.SetActive(true);
                if (_shrineEffect != null) _shrineEffect.Play();
            };
            await Aria(tipsHide: false);
            if (_shrineEffect != null) _shrineEffect.Stop();
            if (_eventShrine != null) _eventShrine.SetActive(false);
            // Gallery replays leave the save data untouched, so rewatching the wish never adds
            // favour.
            if (!isGallery)
            {
                var takane = DataRepositoryManager.Instance.GetCharacterData(CharacterID.Takane);
                takane.Affection += IncreaseFavor;
                DataRepositoryManager.Instance.UpdateCharacterData(takane);
            }
            await RefreshGameObjects(_timelyRefreshes);
            await Fadein(isGallery);
            await FinishingAction();
        }
    }
}
