using Obmelia.PlayScene.CommonUI;
using UnityEngine;

namespace Obmelia.PlayScene.UI
{
    // The play screen's main menu: missions reach the mission panel through it
    public class MainMenuPanel : MonoBehaviour
    {
        [SerializeField] public MissionUI _missionUI;

        public MissionUI MissionUI => _missionUI != null ? _missionUI : _missionUI = UIManager.Find<MissionUI>();
    }
}
