/*
 * Chooses which of two child statue objects is visible based on whether the Asami_NemuriKoro mini
 * game has been cleared, and re-runs that choice on time updates and when that game ends. Show and
 * Hide share the _isShow flag, so Show does nothing while a statue is already shown and Hide does
 * nothing while none is.
 */
using Obmelia.Utilities;
using UnityEngine;

namespace Obmelia.PlayScene.Home.SecondFloor
{
    public class FoxStatue : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField] public NormalFoxStatue _normalFoxStatue;
        [SerializeField] public BrokenFoxStatue _brokenFoxStatue;

        /// <summary>
        /// True once the mini game is recorded as cleared; a true value makes Show activate the
        /// normal statue and a false one the broken statue.
        /// </summary>
        public bool NeedAssemble => MiniGameDataSaveLoader.Instance.IsClear(MiniGameID.Asami_NemuriKoro);

        /// <summary>
        /// Always reads false and the setter discards its value, so nothing can make the statue
        /// interactable through this property.
        /// </summary>
        public override bool Interactable
        {
            get => false;
            set
            {
            }
        }
        

        public void Init()
        {
        }

        public void SubscribeObserver()
        {
            Debug.Log("FoxStatue SubscribeObserver");
            // Time updates call the parameterless Show, which returns early while _isShow is set,
            // so a time change alone swaps nothing unless Hide ran first.
            HomeBackgroundManager.Instance.AddListener(MessageString.Time_Update, Show);
            HomeBackgroundManager.Instance.AddListener<MiniGameID>(MessageString.MiniGame_On_End, OnMiniGameEnd);
        }

        public void OnMiniGameEnd(MiniGameID miniGameID)
        {
            Debug.Log($"FoxStatue SubscribeObserver: {miniGameID.ToString()}");
            // Only the end of Asami_NemuriKoro triggers a refresh; every other ID falls through
            // the switch without effect.
            switch (miniGameID)
            {
                case MiniGameID.Asami_NemuriKoro:
                    Show(HomeBackgroundManager.Instance.CurrentTime);
                    break;
            }
        }

        public override void Show()
        {
            if (_isShow) return;
            
            if (NeedAssemble)
            {
                _brokenFoxStatue.gameObject.SetActive(false);
                _normalFoxStatue.gameObject.SetActive(true);
                _normalFoxStatue.Show();
            }
            else
            {
                _normalFoxStatue.gameObject.SetActive(false);
                _brokenFoxStatue.gameObject.SetActive(true);
                _brokenFoxStatue.Show();
            }

            _isShow = true;
        }

        public override void Hide()
        {
            if (!_isShow) return;
            
            // Both children are deactivated regardless of which was shown, so the next Show can
            // pick either one.
            _brokenFoxStatue.gameObject.SetActive(false);
            _normalFoxStatue.gameObject.SetActive(false);

            _isShow = false;
        }
    }
}
