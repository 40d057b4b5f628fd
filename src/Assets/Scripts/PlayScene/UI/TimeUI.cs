/*
 * Shows the current day as a number plus a fixed suffix, and the time of day as a slider position,
 * both read from TimeManager. Init and ApplyPlayData set both widgets directly. After
 * SubscribeObserver, TimeManager's time and day observers refresh them, and the button asks
 * TimeManager to skip ahead one time step.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class TimeUI : MonoBehaviour, IInitializable, IPlayDataApply, ISubscriber
    {
        [SerializeField] public Text _dayText;
        [SerializeField] public Slider _timeSlider;
        [SerializeField] public Button _nextTimeButton;

        // Subscribed once, whether the play scene or CommonUIManager asks first
        public bool _isSubscribed;

        public void Init()
        {
            _dayText.text = TimeManager.Instance.CurrentDay + "일차";
            // The slider is offset by one from the time ID, so time ID 3 puts the handle at value
            // 2. SetValueWithoutNotify keeps the slider's own listeners from firing.
            _timeSlider.SetValueWithoutNotify((int)TimeManager.CurrentTimeID - 1);
        }

        public void SubscribeObserver()
        {
            // Without this flag a second call would register duplicate observers and a second
            // click listener, so each event and click would be handled twice.
            if (_isSubscribed) return;
            _isSubscribed = true;
            TimeManager.Instance.OnTimeChanged.Subscribe(new Observer<TimeID> { _name = nameof(TimeUI), _action = (TimeID timeID) => UpdateTime() });
            TimeManager.Instance.OnDayChanged.Subscribe(new Observer<int> { _name = nameof(TimeUI), _action = (int dayCount) => UpdateDay() });
            _nextTimeButton.onClick.AddListener(() =>
            {
                // This runs on every click, even when the skip is then refused.
                TimeManager.UpdatePreventGoNextTime();
                if (TimeManager.Instance.IsGoingNextTime || TimeManager.Instance.IsGoingNextDay) return;
                // The next time ID is the current one plus one; no upper bound is checked here.
                TimeManager.Instance.SkipTime(TimeManager.CurrentTimeID + 1);
            });
        }

        public void ApplyPlayData()
        {
            _dayText.text = TimeManager.Instance.CurrentDay + "일차";
            _timeSlider.SetValueWithoutNotify((int)TimeManager.CurrentTimeID - 1);
        }

        public void ApplyLocalizeData()
        {
            // Only the day label is refreshed, since the slider shows no text.
            UpdateDay();
        }

        public void SetActiveTimeUI(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        public void SetActiveSkipButton(bool isActive)
        {
            _nextTimeButton.interactable = isActive;
        }
        public void UpdateTime()
        {
            _timeSlider.SetValueWithoutNotify((int)TimeManager.CurrentTimeID - 1);
        }

        public void UpdateDay()
        {
            _dayText.text = TimeManager.Instance.CurrentDay + "일차";
        }
    }
}
