using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The steps the story and treasure events are made of: fade to black, change the scene while it is dark,
    // play the event's scenario, fade back and finish (complete the event unless replayed from the gallery).
    public abstract partial class MonoBehaviourEventBase
    {
        public const float FadeDuration = 0.5f;

        // The old event list calls these instead of the virtual members
        public Func<bool> FuncActivate;
        public Func<bool> FuncDeactivate;
        public Func<bool, UniTask> FuncPlay;

        // What changes while the screen is dark (run by Aria / NextSceneEvent)
        public Action _animationAction;

        // Off in the debug build, where the stories play under their debug gallery names
        [SerializeField] public bool _isNormalMode = true;
        public bool IsComplete;
        public EventID _eventID => EventID;
        // The event's objects stand in a loaded scene
        public bool LoadCompleted => gameObject.scene.isLoaded;

        public UniTask Fadeout(bool isGallery) => Fade(true);

        public UniTask Fadein(bool isGallery) => Fade(false);

        /// <summary>
        /// Without a FadeLoadingUI, this only waits FadeDuration, so callers keep the same timing.
        /// </summary>
        static async UniTask Fade(bool toBlack)
        {
            if (SceneChangerContainer.Instance == null || SceneChangerContainer.Instance._loadingUI is not FadeLoadingUI ui)
            {
                await UniTask.Delay(TimeSpan.FromSeconds(FadeDuration));
                return;
            }
            // The panel shows before fading to black and hides only after fading back. It never
            // appears or vanishes while visible.
            if (toBlack) ui._mainPanel.SetActive(true);
            await ui._fadeImage.DOFade(toBlack ? 1f : 0f, FadeDuration).AsyncWaitForCompletion();
            if (!toBlack) ui._mainPanel.SetActive(false);
        }

        // The scene changes in the dark, then the event's scenario plays
        public async UniTask Aria(bool tipsHide = true)
        {
            // The action is cleared before it runs, so it runs once even if Aria is entered again.
            var action = _animationAction;
            _animationAction = null;
            action?.Invoke();
            if (ScenarioManager.Instance != null) await ScenarioManager.Instance.StartScenario(EventID.ToString());
            if (tipsHide) CommonUIManager.Instance?.HideDialogue();
        }

        public UniTask NextSceneEvent(bool tipsHide = true) => Aria(tipsHide);

        // The event mode ends; a played event is done and leaves the waiting list
        public async UniTask FinishingAction()
        {
            var events = EventManager.Instance;
            if (events == null) return;
            // Runs in the gallery too. Only the completion is skipped there.
            events.ActivateEvent();
            if (IsGallery()) return;
            // Leaves the activated list before completion is awaited, in the same order as
            // EventPlayer.PlayScenario.
            events.RemoveActivated(EventID);
            await events.CompleteEvent(EventID);
        }
    }
}
