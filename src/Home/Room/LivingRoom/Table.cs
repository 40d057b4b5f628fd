/*
 * Holds the living-room table's state and switches between the dirty table, which hosts the
 * mini-game, and the normal table. NeedClean combines the done flag, the time of day and the dirty
 * table's Interactable. Show, RefreshTimely and a mini-game level-up subscription all apply that
 * choice again. Init must run first, because it hands this table to the dirty table.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public class Table : SpotObject, IInitializable, ISubscriber, ITimelyRefresh
    {
        [SerializeField] public NormalTable _normalTable;
        [SerializeField] public DirtyTable _dirtyTable;
        public bool _miniGameDone;

        /// <summary>
        /// For example, at Night before any mini-game, with the dirty table interactable, this is
        /// true. Once DirtyTable sets _miniGameDone, it is false at every time.
        /// </summary>
        public bool NeedClean => _miniGameDone is false &&
                                 (TimeUtility.CurrentTime == TimeID.Morning || TimeUtility.CurrentTime == TimeID.Night || TimeUtility.CurrentTime == TimeID.BeforeSleep) &&
                                 _dirtyTable.Interactable;

        /// <summary>
        /// This is plain negation, so DirtyTable ignores hover and click whenever no cleaning is
        /// pending.
        /// </summary>
        public bool IsUsingTable => NeedClean is false;

        /// <summary>
        /// Interaction is offered only while no cleaning is pending. Assignments have no effect.
        /// </summary>
        public override bool Interactable
        {
            get
            {
                if (_miniGameDone)
                {
                    return NeedClean is false;
                }
                else
                {
                    return NeedClean is false;
                }
            }
            
            set
            {
                
            }
        }

        public void Init()
        {
            _dirtyTable.Init(this);
            
            SubscribeObserver();
        }
        
        public void SubscribeObserver()
        {
            // A Clean, Table or TV level-up refreshes the view right away, without waiting for a
            // time message.
            var levelUpMiniGameSubject = Subject<MiniGameSubject<MiniGameStove, GA_MINI_GAME_Content>.Parameter>.GetSubject(MiniGameLevelUpObserver.MessageName);
            levelUpMiniGameSubject.Subscribe(this, eventData =>
            {
                if (eventData is { miniGameID: MiniGameID.Clean or MiniGameID.Table or MiniGameID.TV })
                {
                    RefreshTimely();
                }
            });
        }

        /// <summary>
        /// When cleaning is needed this repeats RefreshTimely's dirty branch. Otherwise it defers
        /// to RefreshTimely, so both end in the same state.
        /// </summary>
        public override void Show()
        {
            if (NeedClean)
            {
                _dirtyTable.Show();
                _normalTable.Hide();
            }
            else
            {
                RefreshTimely();
            }
        }

        public override void Hide()
        {
            _normalTable.Hide();
            _dirtyTable.Hide();
        }

        /// <summary>
        /// Exactly one of the two views is shown, and the other is hidden.
        /// </summary>
        public void RefreshTimely()
        {
            if (NeedClean)
            {
                _dirtyTable.Show();
                _normalTable.Hide();
            }
            else
            {
                _normalTable.Show();
                _dirtyTable.Hide();
            }
        }

        public void OnMiniGameLevelUp(MiniGameID miniGameID)
        {
            if (miniGameID is MiniGameID.Clean or MiniGameID.Table or MiniGameID.TV)
            {
                RefreshTimely();
            }
        }
    }
}
