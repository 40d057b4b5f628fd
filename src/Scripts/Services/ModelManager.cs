using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.CommonUI;
using UnityEngine;
using Utage;

namespace Obmelia
{
    // Entry to the boot-time models: the game's data check and the player's account.
    public class ModelManager : Singleton<ModelManager>
    {
        public ModelIntro ModelIntro { get; } = new();
        public ModelUser ModelUser { get; } = new();
    }

    public class ModelIntro
    {
        public const string ScenarioFile = "Scenario";

        // The game's data ships with it: the scenario book the engine plays.
        public bool CheckDataDownload() => AdvScenarioData.Shared.Labels.Any();

        public void RequestDataDownload()
        {
            Debug.Log("[ModelIntro] Load the game's data");
            AdvEngine.LoadScenario(ScenarioFile, Resources.Load<TextAsset>(ScenarioFile).text);
            PlaySceneHandler.DataCheck();
        }
    }

    public class ModelUser
    {
        public ModelUser() => AccountLocalSavable.Load();

        public bool HasPlayerData() => !string.IsNullOrWhiteSpace(DataManager.Account.UserName);

        public PlayerDTO GetPlayerData() => DataRepositoryManager.Instance.GetPlayerData();
    }
}
