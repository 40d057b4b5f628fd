using System.Collections.Generic;
using System.Linq;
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
        [SerializeField] public TipsCanvas _tipsCanvas = new();

        public bool SlidersHidden { get; private set; }
        public PlaySceneState State { get; private set; }

        public SoundManager SoundManager => SoundManager.Instance;

        // Texts by sheet, group and line (the localize key sheet_group_line)
        public string GetTextID(int sheet, int group, int line) => LocalizeManager.LocalizeText($"{sheet}_{group}_{line}");

        public string CharName(int characterNumber) => LocalizeManager.LocalizeText($"CHARA_{characterNumber}");

        // The IDs given, without the empty (0) ones
        public List<int> GetCharacterIdList(params int[] ids) => ids.Where(id => id != 0).ToList();

        public List<int> GetMapIdList(params int[] ids) => ids.Where(id => id != 0).ToList();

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
