using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using UnityEngine;

namespace Obmelia.GameSystem
{
    // The app-wide UI the CG events drive: the root UI, the event canvas, and the sliders (the bottom and time skip buttons) they hide
    public class AppManager : MonoBehaviourSingleton<AppManager>
    {
        [SerializeField] public RootUI _rootUI = new();
        [SerializeField] public GameEventCanvas _gameEventCanvas = new();

        public bool SlidersHidden { get; private set; }
        public PlaySceneState State { get; private set; }

        public SoundManager SoundManager => SoundManager.Instance;

        // Back to the main state the event UI gives way
        public UniTask SetPlaySceneState(PlaySceneState state)
        {
            State = state;
            if (state == PlaySceneState.Main) ActivateAnyHideSlider();
            return UniTask.CompletedTask;
        }

        public void DeactivateAnyHideSlider() => SetSliders(false);

        // The UI returns to the play mode: the event mode ends and the sliders show again
        public void ActivateAnyHideSlider()
        {
            EventManager.Instance?.ActivateEvent();
            SetSliders(true);
        }

        void SetSliders(bool visible)
        {
            SlidersHidden = !visible;
            if (CommonUIManager.Instance == null) return;
            CommonUIManager.Instance.SetActiveBottomButton(visible);
            CommonUIManager.Instance.SetActiveTimeSkipButton(visible);
        }
    }
}
