/*
 * Groups the normal and opened dish washer views under one spot object, showing or hiding both
 * together, and exposes the shared play-data flag that says whether the washer needs a run.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    public class DishWasher : SpotObject, IInitializable, ISubscriber
    {
        #region Cache
        [SerializeField] public NormalDishWasher _normalDishWasher;
        [SerializeField] public OpenedDishWasher _openedDishWasher;
        #endregion

        #region Field

        #endregion

        #region Property
        /// <summary>
        /// Reads the reactive value on every access, so the result is always current without any
        /// subscription here.
        /// </summary>
        public bool NeedRun
        {
            get => PlayDataProxy.Instance.NeedDishWasherRun.Value;
        }

        public override bool Interactable { get; set; }
        #endregion

        #region Init
        public void Init()
        {
            SubscribeObserver();
        }

        public void SubscribeObserver()
        {
        }
        #endregion

        #region Show & Hide
        /// <summary>
        /// Activates both child views at once; this method does not pick one view over the other.
        /// </summary>
        public override void Show()
        {
            _normalDishWasher.Show();
            _openedDishWasher.Show();
        }

        public override void Hide()
        {
            _normalDishWasher.Hide();
            _openedDishWasher.Hide();
        }
        #endregion
    }
}
