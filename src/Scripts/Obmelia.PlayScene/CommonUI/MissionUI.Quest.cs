using Obmelia.PlayScene.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.CommonUI
{
    // The quest groups missions show or hide, the daily status line and its give-up (setting) button
    public partial class MissionUI
    {
        [SerializeField] public QuestGroupPanel _heroineQuestPanel;
        [SerializeField] public QuestGroupPanel _mainQuestPanel;
        [SerializeField] public QuestGroupPanel _dailyMissionPanel;
        [SerializeField] public Button _settingButton;

        // the step of the daily mission's status line
        public int onStatus;

        public QuestGroupPanel HeroineQuestPanel => _heroineQuestPanel;
        public QuestGroupPanel MainQuestPanel => _mainQuestPanel;
        public QuestGroupPanel DailyMissionPanel => _dailyMissionPanel;
        public Button SettingButton => _settingButton;

        public void OnStatus()
        {
            onStatus = 0;
            if (_dailyMissionPanel != null) _dailyMissionPanel.SetActive(true);
        }

        public void OffStatus()
        {
            if (_dailyMissionPanel != null) _dailyMissionPanel.SetActive(false);
        }
    }
}
