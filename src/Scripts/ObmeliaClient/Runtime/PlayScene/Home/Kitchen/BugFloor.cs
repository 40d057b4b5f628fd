/*
 * Runs a kitchen floor spot that offers a mini-game only while no living character has the kitchen
 * as its home and that mini-game is not complete. Show decides visibility from CanShow, and the
 * pointer handlers show or hide the interact bubble. A click either publishes a character dialog,
 * when someone lives in the kitchen, or calls the dialog for this floor's mini-game. Character
 * switches re-run RefreshTimely, and completion of this floor's mini-game re-runs Show.
 */
using Cysharp.Threading.Tasks;
using Obmelia.UI.Window;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class BugFloor : SpotObject, ISubscriber, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public InteractBubble _bubble;

        public bool _interactable;
        [SerializeField] public MiniGameID _miniGameID = MiniGameID.Spider;
        
        public MiniGameDTO MiniGameData => DataRepositoryManager.Instance.GetMiniGameData(_miniGameID);

        /// <summary>
        /// A null MiniGameData counts as not complete, because `?.IsComplete != true` is true for
        /// null.
        /// </summary>
        public bool CanShow => GameEntry.Data.GetAliveCharacterDatas().Find(data => data.Home == RoomID.Kitchen) == null && MiniGameData?.IsComplete != true;

        public override bool Interactable
        {
            get => _interactable;
            set
            {
                // Returning early on an unchanged value avoids repeating the bubble Show or Hide
                // call.
                if (_interactable == value)
                    return;

                if (value)
                    _bubble.Show();
                else
                    _bubble.Hide();

                _interactable = value;
            }
        }

        public void SubscribeObserver()
        {
            Observer.Subscribe(HomeEvent.CharacterSwitched, RefreshTimely);
            // The completion subscription is registered with this floor's own _miniGameID as its
            // key.
            Observer.Subscribe<MiniGameID>(MiniGameEvent.Complete, _miniGameID, OnCompleteCurrentMiniGame);
        }

        public override void Show()
        {
            if (CanShow == false)
            {
                Hide();
                return;
            }

            base.Show();   // a floor hidden at an earlier entry comes back once the kitchen is empty
            // The collider and Spine graphic are switched on explicitly, so the floor can be
            // clicked and seen after Show.
            BoxCollider2D.enabled = true;
            SkeletonGraphic.enabled = true;

            RefreshTimely();
        }

        public void RefreshTimely()
        {
            Interactable = false;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            RefreshTimely();
            _bubble.Show();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            RefreshTimely();
            _bubble.Hide();
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            var dataList = GameEntry.Data.GetAliveCharacterDatas();
            // Takes the first alive character whose home is the kitchen, or CharacterID.None when
            // there is none.
            var aliveCharacter = dataList.Find(data => data.Home == RoomID.Kitchen)?.ID ?? CharacterID.None;
            var isCompleteMiniGame = MiniGameData?.IsComplete ?? false;

            if (aliveCharacter != CharacterID.None)
            {
                // Both branches set the CalledDialog flag before they publish their dialog event.
                Observer.TempSet(ObserverKey.CalledDialog, true);
                await Observer.PublishAsync(CharacterEvent.ShowDialog);

                return;
            }

            if (isCompleteMiniGame == false)
            {
                Observer.TempSet(ObserverKey.CalledDialog, true);
                // The mini-game ID is cast straight to a DialogID, so the two enums must share
                // numeric values here. For example, if Spider were 5, DialogID 5 would be the
                // dialog called.
                await Observer.PublishAsync<DialogID, MiniGameID>(DialogEvent.Called, (DialogID)_miniGameID, _miniGameID);
            }
        }

        private void OnCompleteCurrentMiniGame(MiniGameID miniGameID)
        {
            // Show re-checks CanShow, so the floor hides once the mini-game data reports
            // completion.
            Show();
        }
    }
}
