/*
 * A two-step game: click the empty barrel to remove it, then click the water barrel to put it in,
 * which completes the game. Progress lives in two flags whose setters ignore unchanged values and
 * otherwise run a handler. That handler shows or hides each barrel through SetInteractable. Init
 * binds both barrels and hides them, and Refresh then sets the starting flags.
 */
using Cysharp.Threading.Tasks;
using Obmelia.Common;
using Obmelia.PlayScene.Mission;
using Obmelia.PlayScene.Navigation;
using Obmelia.PlayScene.Navigation.ViewPoint;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.RefillWaterPurifier
{
    public partial class RefillWaterPurifier : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField]
        public EmptyWaterBarrel _emptyWaterBarrel = default;
        [SerializeField]
        public Animator _emptyWaterBarrelAnimator = default;

        [SerializeField]
        public WaterBarrel _waterBarrel = default;
        [SerializeField]
        public Animator _waterBarrelAnimator = default;

        [Space]
        [SerializeField]
        public AudioClip _unsetAudioClip = default;
        [SerializeField]
        public AudioClip _setAudioClip = default;

        public bool IsEmptyBarrelSet
        {
            get => _isEmptyBarrelSet;
            set
            {
                // Assigning the current value does nothing, so the handler runs only on a real
                // change.
                if (_isEmptyBarrelSet == value)
                    return;
                _isEmptyBarrelSet = value;
                OnEmptyBarrelSetChanged();
            }
        }
        public bool _isEmptyBarrelSet;

        public bool IsWaterBarrelSet
        {
            get => _isWaterBarrelSet;
            set
            {
                if (_isWaterBarrelSet == value)
                    return;
                _isWaterBarrelSet = value;
                OnWaterBarrelSetChanged();
            }
        }
        public bool _isWaterBarrelSet;

        public override string Name => "RefillWaterPurifier";
        public override MiniGameType Type => MiniGameType.RefillWaterPurifier;
        public override string GuideText => "생수통을 정수기에 채우세요.";

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
            _emptyWaterBarrel.Init(this);
            _waterBarrel.Init(this);
            // Both barrels stay hidden until Refresh sets the starting flags.
            _emptyWaterBarrel.SetInteractable(false);
            _waterBarrel.SetInteractable(false);
        }

        public void UnsetEmptyBarrel()
        {
            _emptyWaterBarrelAnimator.SetTrigger(AnimParameter.Trigger_Disappear);
            IsEmptyBarrelSet = false;
        }

        public void SetWaterBarrel()
        {
            _waterBarrelAnimator.SetTrigger(AnimParameter.Trigger_Appear);
            IsWaterBarrelSet = true;
        }

        public void PlaySetSound()
        {
            AudioManager.Instance.PlaySE(_setAudioClip);
        }

        public void PlayUnsetSound() 
        {
            AudioManager.Instance.PlaySE(_unsetAudioClip);
        }

        public bool Refresh()
        {
            // The order matters after a completed run. Clearing the water flag first shows the
            // water barrel; setting the empty flag then hides it again and shows the empty barrel,
            // which is the start state. After a fresh Init the empty flag is false, so setting it
            // true is a real change and its handler runs.
            IsWaterBarrelSet = false;
            IsEmptyBarrelSet = true;
            return true;
        }

        private void OnEmptyBarrelSetChanged()
        {
            _emptyWaterBarrel.SetInteractable(IsEmptyBarrelSet);
            _waterBarrel.SetInteractable(!IsEmptyBarrelSet);
        }

        /// <summary>
        /// Once the water barrel is in, both barrels are hidden and Complete starts without being
        /// awaited.
        /// </summary>
        private void OnWaterBarrelSetChanged()
        {
            _waterBarrel.SetInteractable(!IsWaterBarrelSet);
            if(IsWaterBarrelSet)
            {
                _emptyWaterBarrel.SetInteractable(false);
                Complete().Forget();
            }
        }
    }
}
