using UnityEngine;

namespace Obmelia.PlayScene.UI
{
    // One group of the mission panel (main, heroine or daily quests), shown or hidden by the missions
    public partial class QuestGroupPanel : MonoBehaviour
    {
        public void SetActive(bool value) => gameObject.SetActive(value);
    }
}
