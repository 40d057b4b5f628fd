/*
 * Holds the living-room TV's state and switches between the glitch TV, which offers the fix
 * mini-game, and the normal TV, which is on or off by time. NeedFix combines the done flag, the
 * time of day and the glitch TV's Interactable. Show, RefreshTimely and a TV level-up subscription
 * apply it again. Init hands this TV to the glitch TV and must run before pointer events reach it.
 */
using System;
using Obmelia.Utilities.ChoiceDialog;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public class TV : SpotObject, IInitializable, ISubscriber, ITimelyRefresh
    {
        [SerializeField] public NormalTV _normalTV;
        [SerializeField] public GlitchTV _glitchTV;
        public bool _miniGameDone;

        /// <summary>
        /// For example, at BeforeSleep with the flag unset and the glitch TV interactable, this is
        /// true. Once GlitchTV sets the flag, it is false at every time.
        /// </summary>
        public bool NeedFix => _miniGameDone is false &&
                               (TimeUtility.CurrentTime == TimeID.Morning || TimeUtility.CurrentTime == TimeID.Night || TimeUtility.CurrentTime == TimeID.BeforeSleep) && 
                               _glitchTV.Interactable;

        public bool IsWatchingTV => NeedFix is false;

        /// <summary>
        /// After the fix, interaction also requires the normal TV to be on, which NormalTV.Show
        /// allows only in Morning, Noon or Afternoon. Assignments are discarded.
        /// </summary>
        public override bool Interactable
        {
            get
            {
                if (_miniGameDone)
                {
                    return NeedFix is false && _normalTV.IsTurnedOn;
                }
                else
                {
                    return NeedFix is false;
                }
            }
            
            set
            {
                
            }
        }

        public void Init()
        {
            _glitchTV.Init(this);
            
            SubscribeObserver();
        }

        public void SubscribeObserver()
        {
            // Only a TV level-up refreshes here, whereas Table also reacts to Clean and Table.
            var miniGameLevelUpSubject = Subject<MiniGameSubject<MiniGame, GA_MINI_GAME_Content>.Parameter>.GetSubject(MiniGameLevelUpObserver.MessageName);
            miniGameLevelUpSubject.Subscribe(this, (eventData) =>
            {
                if (eventData is { miniGameID: MiniGameID.TV })
                {
                    RefreshTimely();
                }
            });
        }

        public override  void Show()
        {
            if (NeedFix)
            {
                _glitchTV.Show();
                _normalTV.Hide();
            }
            else
            {
                RefreshTimely();
            }
        }

        public override void Hide()
        {
            _normalTV.Hide();
            _glitchTV.Hide();
        }

        public void OnMiniGameLevelUp(MiniGameID miniGameID)
        {
            if (miniGameID == MiniGameID.TV)
            {
                RefreshTimely();
            }
        }

        /// <summary>
        /// Both views are switched together, so exactly one of them is presented at a time.
        /// </summary>
        public void RefreshTimely()
        {
            if (NeedFix)
            {
                _glitchTV.Show();
                _normalTV.Hide();
            }
            else
            {
                _normalTV.Show();
                _glitchTV.Hide();
            }
        }
    }
}
