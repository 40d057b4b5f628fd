using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class TimeUI : MonoBehaviour, IInitializable, IPlayDataApply
    {
        [SerializeField] public Text _dayText;
        [SerializeField] public Slider _timeSlider;
        [SerializeField] public Button _nextTimeButton;

        public void Init()
        {
            _dayText.SetText(DataController.Data.PlayData.DayCount + "일차");
            _timeSlider.SetValueWithoutNotify(TimeController.CurTimeID - 1);
        }

        public void SubscribeObserver()
        {
            TimeController.Instance.Subscribe(TimeEventType.ChangeTime, (TimeID timeID) => UpdateTime());
            TimeController.Instance.Subscribe(TimeEventType.ChangeDay, (int dayCount) => UpdateDay());
            PlayManager.Instance.Subscribe(PlayEventType.ChangeVirtual, UpdateTime);
            PlayManager.Instance.Subscribe(PlayEventType.ChangeVirtual, UpdateDay);
            GameManager.Instance.Subscribe(GameEventType.InGameEnter, UpdateDay);
            _nextTimeButton.onClick.AddListener(async () =>
            {
                PlayManager.Instance.StartSkipTimeRoutine();
                TimeController.Instance.SkipTime(TimeController.CurTimeID + 1);
            });
        }

        public void ApplyPlayData()
        {
            _dayText.SetText(DataController.Data.PlayData.DayCount + "일차");
            _timeSlider.SetValueWithoutNotify(TimeController.CurTimeID - 1);
        }

        public void SetActiveSkipButton(bool isActive)
        {
            _nextTimeButton.interactable = isActive;
        }
        public void UpdateTime()
        {
            _timeSlider.SetValueWithoutNotify(TimeController.CurTimeID - 1);
        }

        public void UpdateDay()
        {
            _dayText.SetText(DataController.Data.PlayData.DayCount + "일차");
        }
    }
}
