using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Beach.FishingSector
{
    // The fishing sector's scenery: the highlight under a pointed-at object, and the space tree that bears
    // fruit once enough fish were caught today (set by the scene)
    public static class Effects
    {
        public static GameObject selectEffect;
        public static GameObject spaceTree;
        public static GameObject fruitedSpaceTree;

        public static void ShowEffect() => selectEffect?.SetActive(true);
        public static void HideEffect() => selectEffect?.SetActive(false);
    }

    public static class FishingLocalizationData
    {
        public static string TeaFarm => LocalizeManager.LocalizeText("SECTOR_BeachFishing");
    }

    public static class PlayerPrefsKey
    {
        // 1 once the fishing tutorial was played through
        public const string FishingTutorial = "FishingTutorial";
    }

    // The fishing tutorial scene (loaded over the play scene on each visit, BeachFishingSector.Enter): pages of how to fish;
    // the last page marks the tutorial done and closes the scene
    public class FishingTutorial : MonoBehaviour
    {
        public const string SceneName = "FishingTutorial";
        public static readonly string[] PageKeys = { "FISHING_TUTORIAL_1", "FISHING_TUTORIAL_2", "FISHING_TUTORIAL_3" };

        [SerializeField] public Text _pageText;
        [SerializeField] public Button _nextButton;
        public int _page;

        public void Start()
        {
            _nextButton.onClick.AddListener(Next);
            _pageText.text = LocalizeManager.LocalizeText(PageKeys[_page]);
        }

        public void Next()
        {
            if (++_page < PageKeys.Length)
            {
                _pageText.text = LocalizeManager.LocalizeText(PageKeys[_page]);
                return;
            }
            PlayerPrefs.SetInt(PlayerPrefsKey.FishingTutorial, 1);
            SceneManager.UnloadSceneAsync(SceneName);
        }
    }
}
