/*
 * Works on a scene the other builders have already assembled. It looks up the hotel lobby, the
 * MissionUI and the EventManager, and skips the part tied to any of them that is missing. The
 * three canvas panels are always added, with the quest and question panels hidden.
 */
using Obmelia.GUI.Panel.Simple;
using Obmelia.PlayScene;
using Obmelia.PlayScene.CommonUI;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Mission.HotelDailyMission;
using Obmelia.PlayScene.UI;
using UnityEngine.UI;

namespace Obmelia.Host
{
    public static partial class Scenes
    {
        // Hotel help: the staff member in the lobby, the main menu panel with the mission panel's quest groups,
        // the quest guide line, the yes/no question, and the EndHotelHelp event (played as HotelHelpMain when the help is done)
        static partial void BuildHotelHelp(PlayParts parts)
        {
            // The path only resolves after BuildHotel has put Hotel/Lobby under Spots.
            // Transform.Find also matches inactive children, so the hidden hotel does not stop the
            // lookup.
            var lobby = parts.Root.transform.Find("Spots/Hotel/Lobby");
            if (lobby != null) Label(Add<HotelHelpStaff>(lobby, "HotelStaff").transform, "Name", "Staff");

            var missionUI = parts.Root.GetComponentInChildren<MissionUI>(true);
            // The main menu panel is created even when no MissionUI was found, in which case its
            // _missionUI is null.
            Add<MainMenuPanel>(parts.Canvas, "MainMenuPanel")._missionUI = missionUI;
            if (missionUI != null)
            {
                var panel = missionUI._mainPanel.transform;
                missionUI._mainQuestPanel = Add<QuestGroupPanel>(panel, "MainQuests");
                missionUI._heroineQuestPanel = Add<QuestGroupPanel>(panel, "HeroineQuests");
                missionUI._dailyMissionPanel = Add<QuestGroupPanel>(panel, "DailyMissions");
                // The daily mission group starts hidden, and its GiveUp button is stored in the
                // mission UI's _settingButton.
                missionUI._dailyMissionPanel.SetActive(false);
                missionUI._settingButton = Add<Button>(missionUI._dailyMissionPanel.transform, "GiveUp");
            }

            var quest = Add<QuestPanel>(parts.Canvas, "QuestPanel");
            quest._text = Label(quest.transform, "Text", "");
            quest._nextButton = Add<Button>(quest.transform, "Next");
            quest.gameObject.SetActive(false);

            var question = Add<SimpleU_Panel>(parts.Canvas, "SimpleU_Panel");
            question._text = Label(question.transform, "Text", "");
            // Yes is stored as _qButton and No as _aButton.
            question._qButton = Add<Button>(question.transform, "Yes");
            question._aButton = Add<Button>(question.transform, "No");
            question.gameObject.SetActive(false);

            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            // StoryEvent is only called when an EventManager exists, and the Lobby child is only
            // added when that call yields an event.
            var end = events != null ? StoryEvent<EndHotelHelp>(events.EventParent, EventID.HotelHelpMain) : null;
            if (end != null) end._eventLobby = Hidden(end.transform, "Lobby");
        }
    }
}
