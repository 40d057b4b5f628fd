/*
 * Models a pool sun bed with a normal and a dirty variant. The SunBed shows and hides both
 * together and forwards Interactable to the dirty one. A FinishedDentalSpit broadcast deactivates
 * the dirty GameObject, which turns NeedClean false.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Pool
{
    public class SunBed : SpotObject, ISubscriber, IInitializable
    {
        [SerializeField] public NormalSunBed _normalSunBed;
        [SerializeField] public DirtySunBed _dirtySunBed;

        public bool NeedClean => _dirtySunBed.gameObject.activeSelf;
        // Dirty until its cleaning is cleared
        public bool CurrentDirty { get; set; } = true;

        /// <summary>
        /// This is empty, so no visibility is set from the time of day; only Show and Hide change
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeObserver()
        {
            Messenger<MiniGameID>.AddListener(GameEvent<MiniGameID>.FinishedDentalSpit, OnFinishedMiniGame);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Show()
        {
            // There is no time check, so both variants are shown together at any time type.
            _normalSunBed.Show();
            _dirtySunBed.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Hide()
        {
            _normalSunBed.Hide();
            _dirtySunBed.Hide();
        }

        public override bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _dirtySunBed.Interactable;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _dirtySunBed.Interactable = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFinishedMiniGame(MiniGameID miniGameID)
        {
            // Any FinishedDentalSpit broadcast clears the dirty variant whatever its ID, and
            // CurrentDirty is left unchanged here.
            _dirtySunBed.gameObject.SetActive(false);
        }
    }
}
