using Cysharp.Threading.Tasks;
using Obmelia;
using Obmelia.PlayScene;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.UI
{
    // The guide line of a mission step ("Mission.<id>.Quest<step>"); the player goes on with its next button
    public class QuestPanel : MonoBehaviour
    {
        // Force: the player must press next; Auto: it goes on by itself after a moment
        public enum NextButtonType { Force, Auto }

        [SerializeField] public Text _text;
        [SerializeField] public Button _nextButton;
        public const float AutoSeconds = 2f;
        bool _next;

        public MissionID MissionID { get; private set; }
        public int Step { get; private set; }

        public async UniTask Show(MissionID missionID, int step, NextButtonType nextButtonType)
        {
            (MissionID, Step, _next) = (missionID, step, false);
            if (_text != null) _text.text = LocalizeManager.LocalizeText($"Mission.{missionID}.Quest{step}");
            _nextButton.onClick.RemoveAllListeners();
            _nextButton.onClick.AddListener(() => _next = true);
            gameObject.SetActive(true);
            if (nextButtonType == NextButtonType.Auto) await UniTask.Delay(System.TimeSpan.FromSeconds(AutoSeconds));
            else await UniTask.WaitUntil(() => _next || this == null);
            if (this != null) gameObject.SetActive(false);
        }
    }
}
