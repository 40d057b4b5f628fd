/*
 * Tracks one cotton patch of the doll under repair: it holds hit points, shows its sprite, and
 * passes pointer hover and presses back to the owning RepairDoll. The three Init overloads share
 * state, and the RepairDoll overload must run before the CottonImageID overload because the sprite
 * is fetched from that doll. Each Repair call lowers HP and flickers the image. Once HP reaches
 * zero or below, OnRepairFinish restores the image and notifies listeners and the doll.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.RepairDoll
{
    public partial class DollCotton : MonoBehaviour,
        IInitializable<RepairDoll>,
        IInitializable<int>,
        IInitializable<CottonImageID>,
        IPointerEnterHandler,
        IPointerExitHandler,
        IPointerDownHandler
    {
        [SerializeField] public Image _cottonImage;

        public RepairDoll _repairDoll;
        public Sequence _sequence;

        public UnityEvent OnRepairComplete;

        public int HP { get; set; }

        public int MaxHP { get; set; }

        /************************************************************/
        // Init
        /************************************************************/

        public void Init(RepairDoll repairDoll)
        {
            _repairDoll = repairDoll;
        }

        /// <summary>
        /// Sets both HP and MaxHP, so MaxHP keeps the starting value while Repair lowers HP.
        /// </summary>
        public void Init(int hp)
        {
            HP = hp;
            MaxHP = hp;
        }

        public void Init(CottonImageID cottonImageID)
        {
            _cottonImage.SetSprite(_repairDoll.GetCottonImageSprite(cottonImageID));
        }

        /************************************************************/
        // Etc
        /************************************************************/

        public void Repair(int amount)
        {
            // For example, HP 3 with two Repair(2) calls goes 3, 1, -1, and finishes on the second
            // call because the check is HP <= 0.
            HP -= amount;

            _sequence = this.ImageFadeFlicker(_cottonImage, 0.3f, 0.7f);

            if (HP <= 0)
            {
                OnRepairFinish();
            }
        }

        /************************************************************/
        // EventSystem
        /************************************************************/

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Hovering and pressing both hand this patch to the doll's UseDollToolItem, and
            // leaving the patch calls UnUseToolItem.
            _repairDoll.UseDollToolItem(this);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _repairDoll.UnUseToolItem();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _repairDoll.UseDollToolItem(this);
        }

        /************************************************************/
        // Event
        /************************************************************/

        public void OnRepairFinish()
        {
            // Restores scale to one and alpha to full before the completion event and the doll
            // callback run.
            _cottonImage.transform.localScale = Vector3.one;
            _cottonImage.color = Color.white.SetAlpha(1);
            OnRepairComplete.Invoke();
            _repairDoll.OnRepairCottonFinish(this);
        }
    }
}
