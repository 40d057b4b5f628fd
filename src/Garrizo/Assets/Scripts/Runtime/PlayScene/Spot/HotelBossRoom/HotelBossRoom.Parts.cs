using Cysharp.Threading.Tasks;
using DG.Tweening;

namespace Obmelia.PlayScene.Hotel.BossRoom
{
    public partial class HotelBossRoom
    {
        // The other floors are put away while the boss room shows (the elevator opens onto it)
        public UniTask HidePrevSector()
        {
            foreach (var sector in Hotel._sectors.Values)
                if (sector != this && sector.gameObject.activeSelf) sector.gameObject.SetActive(false);
            return UniTask.CompletedTask;
        }

        public async UniTask ShowCurrentSector()
        {
            var sequence = ShowSequence();
            sequence.Play();
            await sequence.AsyncWaitForCompletion();
        }

        public async UniTask HideCurrentSector()
        {
            var sequence = HideSequence();
            sequence.Play();
            await sequence.AsyncWaitForCompletion();
        }

        // The floor the player goes to next is entered by the hotel itself
        public UniTask ShowPrevSector() => UniTask.CompletedTask;
    }
}
