/*
 * Combines a normal view and a dirty overlay into one spot object. Init hands this object to both
 * views and then subscribes OnStatusChanged to three player-status events and three spot-status
 * events, so those events only reach it after Init has run. Whether it can be used is read from
 * the dirty view's NeedClean flag, while assigning Interactable pushes the value down to both
 * views instead. Show always shows the normal view and shows or hides the dirty overlay to match
 * that flag.
 */
using Cysharp.Threading.Tasks;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    public partial class Laptop : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField]
        public NormalLaptop _normalLaptop;
        [SerializeField]
        public DirtyLaptop _dirtyLaptop;

        public bool NeedClean => _dirtyLaptop.NeedClean;

        /// <summary>
        /// The getter never reads what the setter stored: it reports false exactly while the dirty
        /// view still needs cleaning, and true otherwise.
        /// </summary>
        public override bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_dirtyLaptop.NeedClean == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _normalLaptop.Interactable = value;
                _dirtyLaptop.Interactable = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            _normalLaptop.Init(this);
            _dirtyLaptop.Init(this);

            SubscribeObserver();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeObserver()
        {
            Subscribe(nameof(PlayerStatusSubscribeTime.AbleToMove), OnStatusChanged);
            Subscribe(nameof(PlayerStatusSubscribeTime.AbleDoSpotObject), OnStatusChanged);
            Subscribe(nameof(PlayerStatusSubscribeTime.DisableDoSpotObject), OnStatusChanged);
            Subscribe(nameof(SpotSubscribeTime.IsActive), OnStatusChanged);
            Subscribe(nameof(SpotSubscribeTime.IsDirty), OnStatusChanged);
            Subscribe(nameof(SpotSubscribeTime.IsClean), OnStatusChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Show()
        {
            _normalLaptop.Show();
            if (NeedClean) _dirtyLaptop.Show(); else _dirtyLaptop.Hide();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Hide()
        {
            _normalLaptop.Hide();
            // The dirty view is closed through its _hided callback, not its Hide method; when that
            // callback is null the dirty view stays as it is.
            _dirtyLaptop._hided?.Invoke();
        }
    }

    public partial class NormalLaptop : MonoBehaviour, IShowable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Show()
        {
            gameObject.SetActive(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
