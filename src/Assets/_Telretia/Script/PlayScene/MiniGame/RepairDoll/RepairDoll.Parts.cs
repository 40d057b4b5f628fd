using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.RepairDoll
{
    // Rub each dirty cotton patch of the plush with the tool until it is fluffy again; all patches done clears the game
    public partial class RepairDoll
    {
        [SerializeField] public AudioClip _successBgmClip;
        [SerializeField] public AudioClip _successBgmSimpleClip;
        [SerializeField] public int _repairPower = 1;
        [SerializeField] public int _cottonHP = 2;
        public DollCotton _usingCotton;

        public Sprite GetCottonImageSprite(CottonImageID cottonImageID) => GetCottonSprite(cottonImageID);

        public void UseDollToolItem(DollCotton cotton)
        {
            if (!Interactable || !cotton.IsThereRepairNeed()) return;
            _usingCotton = cotton;
            cotton.Repair(_repairPower);
        }

        public void UnUseToolItem() => _usingCotton = null;

        public void OnRepairCottonFinish(DollCotton cotton) => Repair(cotton);

        // The plush view opens (its Ready only lifts the clouds)
        public override void ResetForPlay() => gameObject.SetActive(true);
    }

    public partial class DollCotton
    {
        public bool _isColorMatched;

        public void Init(RepairDoll repairDoll, int id)
        {
            Init(repairDoll);
            Init(repairDoll._cottonHP);
            _isColorMatched = false;
            _cottonImage.color = new Color(0.6f, 0.5f, 0.4f, 1f);
        }

        public bool IsColorMatched() => _isColorMatched;

        public bool IsThereRepairNeed() => !_isColorMatched;

        public void RepairColor()
        {
            _isColorMatched = true;
            _sequence?.Kill();
            _cottonImage.color = Color.white;
        }
    }
}
